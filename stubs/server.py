#!/usr/bin/env python3
"""Stand-in for the maker's web server, which the program reaches through http_proxy.

usage: server.py PORT FOLDER
A GET answers with the file of the same name in FOLDER (conv.txt, version.txt), its lines ended
by CRLF as Program.Main splits them; "/" answers an empty page, any other name 404. Every answer
carries the server's time in its Date header, which GetServerTime reads.
"""
import http.server
import os
import sys
import urllib.parse


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = os.path.basename(urllib.parse.urlsplit(self.path).path)
        path = os.path.join(sys.argv[2], name)
        if name and not os.path.isfile(path):
            self.send_error(404)
            return
        body = b''
        if name:
            with open(path, encoding='utf-8') as f:
                body = '\r\n'.join(f.read().splitlines()).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
