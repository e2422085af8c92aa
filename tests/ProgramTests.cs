/*
 * Tests the app's start-up checks in two ways: by running its executable, and by calling its
 * private static methods directly. The run starts the executable under mono, with a FakeServer set
 * as its HTTP proxy. The FakeServer records each request and sets the reply and the clock the app
 * sees. The direct calls go through Ui.Boxes, which closes each message box and returns the box
 * texts in order. The hosts tests write to the real Windows hosts path and delete it afterwards,
 * so they depend on the serial test order set in Ui.cs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        const string Hosts = @"C:\Windows\System32\drivers\etc\hosts";
        /// <summary>
        /// Looked up by name in the assembly that holds TMainForm, so the tests can reach a
        /// non-public type.
        /// </summary>
        static readonly Type Program = typeof(QQGroup.AppMain.TMainForm).Assembly.GetType("QQGroup.AppStart.Program");

        /// <summary>
        /// Passes a null target, so name must be a static method; an exception it throws is
        /// rethrown unwrapped by Ui.Call.
        /// </summary>
        static List<string> Check(string name, params object[] args)
        {
            return Ui.Boxes(() => Ui.Call(Program, null, name, args));
        }

        [Fact]
        public void StartResolvesTheOemAndChecksTheSystemBeforeTheLogin()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string oem = Path.Combine(dir, "Res", "OEM");
            Directory.CreateDirectory(Path.Combine(dir, "Res"));
            Directory.CreateDirectory(Path.Combine(dir, "Data"));
            // Deleted first so that the final assertion can only pass if this run wrote the file.
            File.Delete(oem);
            File.WriteAllText(Path.Combine(dir, "Data", "SetOEM.oem"), "maintitle=示例群助手 专业版\r\n");
            using (FakeServer server = new FakeServer())
            {
                // The row numbered 9 must not be picked; the test expects the fourth field of the
                // last row in Res/OEM.
                server.Conv = "编号|名称\r\n10|示例\r\n9|其他|示例|title=Other\r\n10|示例|示例群助手|title=Demo;officalurl=http://www.example.com/\r\n";
                ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "QQGroupAppStart.exe") + "\"");
                info.UseShellExecute = false;
                // Lets mono resolve the Windows-style paths the app uses.
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + server.Port;
                using (Process start = Process.Start(info))
                {
                    // Polls for up to 600 × 100 ms = 60 s, stopping at three requests or when the
                    // process exits.
                    for (int i = 0; i < 600 && server.Requests.Count < 3 && !start.HasExited; i++)
                        Thread.Sleep(100);
                    // The extra 3 s shows that the process stays up after its checks rather than
                    // quitting on one of them.
                    Thread.Sleep(3000);
                    bool running = !start.HasExited;
                    if (running)
                        start.Kill();
                    Assert.True(running);
                }
                // The second request's path is not checked here.
                Assert.Equal(3, server.Requests.Count);
                Assert.Contains("/conv.txt?", server.Requests[0]);
                Assert.Contains("/version.txt?softid=qunchengyuan", server.Requests[2]);
            }
            // Read after the server is disposed, so any write made during the run has finished.
            Assert.Equal("title=Demo;officalurl=http://www.example.com/", File.ReadAllText(oem));
        }

        [Fact]
        public void HostsRepairRemovesTheMakersLinesAfterAMessage()
        {
            // Only the middle line, naming a vendor host, is expected to be removed.
            File.WriteAllText(Hosts, "127.0.0.1 localhost\r\n127.0.0.1 www.vendor-portal.example\r\n10.0.0.1 intranet\r\n");
            try
            {
                List<string> boxes = Check("CheckHosts");
                Assert.StartsWith("官方检测到您的系统hosts文件被盗版", Assert.Single(boxes));
                Assert.Equal(new[] { "127.0.0.1 localhost", "10.0.0.1 intranet" }, File.ReadAllLines(Hosts));
            }
            finally
            {
                File.Delete(Hosts);
            }
        }

        [Fact]
        public void HostsThatCantBeRewrittenGiveTheOtherMessage()
        {
            File.WriteAllText(Hosts, "127.0.0.1 vendor-main.example\r\n");
            try
            {
                // Holding the file open with FileShare.Read blocks the rewrite, so a second box
                // follows the first.
                using (new FileStream(Hosts, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    List<string> boxes = Check("CheckHosts");
                    Assert.Equal(2, boxes.Count);
                    Assert.StartsWith("软件无法恢复您被劫持的hosts文件", boxes[1]);
                }
            }
            finally
            {
                File.Delete(Hosts);
            }
        }

        [Fact]
        public void TimeCheckWarnsOnlyWhenTheClockIsADayOff()
        {
            using (FakeServer server = new FakeServer())
            {
                Assert.Empty(Check("CheckTime"));
                // A clock two days off must give exactly one warning box.
                server.Time = DateTime.UtcNow.AddDays(-2);
                Assert.StartsWith("软件检测到您的系统时间异常", Assert.Single(Check("CheckTime")));
            }
            // Once the server is gone, the check must also stay silent.
            Assert.Empty(Check("CheckTime"));
        }

        [Fact]
        public void UpdateCheckGoesOnForTheSameVersion()
        {
            using (FakeServer server = new FakeServer())
            {
                // An empty string array as the second argument must open no box and make exactly
                // one request.
                Assert.Empty(Check("CheckUpdate", "http://www.example.com/", new string[0]));
                Assert.Contains("/version.txt?softid=qunchengyuan", Assert.Single(server.Requests));
            }
        }
    }
}
