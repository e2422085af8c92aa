#!/usr/bin/env bash
# Starts the program on this machine: builds it when needed, starts the stand-in for the maker's
# web server on 127.0.0.1 (stubs/server.py), runs the program under Mono with its HTTP pointed at
# that server, and stops the server when the program ends.
set -e
cd "$(dirname "$0")"
dotnet build QQGroupAppStart.csproj --nologo -v q
port=${PORT:-8765}
python3 stubs/server.py "$port" stubs/www &
server=$!
trap 'kill $server' EXIT
until python3 -c "import socket; socket.create_connection(('127.0.0.1', $port)).close()" 2>/dev/null; do sleep 0.2; done
# Under MONO_IOMAP=all, File.Exists looks for the hosts file by its backslash name, the file streams by its folder path.
if [ -f C:/Windows/System32/drivers/etc/hosts ]; then ln -sfn C:/Windows/System32/drivers/etc/hosts 'C:\Windows\System32\drivers\etc\hosts'; fi
MONO_IOMAP=all http_proxy=http://127.0.0.1:$port mono bin/Debug/net48/QQGroupAppStart.exe "$@"
