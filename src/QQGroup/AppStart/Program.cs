/*
 * Starts the program: waits for the RegGetWord helper, settles the OEM text for the sign-in
 * component, runs the system checks, then shows the login and, if it succeeds, the main window
 * until it closes. The OEM text is cached in Res\OEM and is looked up on the server's conv list by
 * the main title from Data\SetOEM.oem only while that file is missing. RWXCom_LoginOut reaches the
 * main window through the static MainForm, which Main sets just before showing it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using MailSend.Other.Func;
using bfbqf;
using RWXComLibrary;
using bfbqf.UserCenter;
using BizQQSend.AppLogin;
using QQGroup.AppObject;
using RWXComLibrary.Enumeration;
using QQGroup.AppMain;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QQGroup.AppStart
{
    static class Program
    {
        /// <summary>
        /// Null until a main window exists, so a logout before that skips the close and the message
        /// and only exits.
        /// </summary>
        static TMainForm MainForm;
        #region 程序主入口
        [STAThread]
        static void Main(string[] Args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Nothing else runs until the helper process has exited.
            using (Process reg = Process.Start(Application.StartupPath + "\\GetWord\\RegGetWord.exe"))
                reg.WaitForExit();
            string strOEM = AppDomain.CurrentDomain.BaseDirectory + "\\Res\\OEM";
            // Once the cache file exists, later starts never ask the server for the conv list.
            if (!File.Exists(strOEM))
            {
                string strSetOEM = Application.StartupPath + "\\Data\\SetOEM.oem";
                if (File.Exists(strSetOEM))
                {
                    TOEM oem = new TOEM();
                    oem.LoadFile(strSetOEM);
                    string maintitle = oem.GetStr("maintitle");
                    // The tick count makes every request URL different; an unreachable server
                    // gives "", which splits into no lines, so nothing is written.
                    string conv = NetWork.GetUrlText("http://validate.vendor-portal.example/conv.txt? =" + DateTime.Now.Ticks, Encoding.UTF8, 20);
                    foreach (string c in conv.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] v = c.Split('|');
                        int id;
                        // A line qualifies with at least four '|' fields, a first field parsing to
                        // 10 and a third field found inside maintitle: "10|x|Demo|title=Demo"
                        // matches maintitle "Demo Pro" and writes "title=Demo". An empty third
                        // field matches any title; the first match wins.
                        if (v.Length >= 4 && int.TryParse(v[0], out id) && id == 10 && maintitle.Contains(v[2]))
                        {
                            File.WriteAllText(strOEM, v[3]);
                            break;
                        }
                    }
                }
            }

            // The file holds either an earlier start's text or the one just written; without it
            // Init gets "".
            if (File.Exists(strOEM))
                RWXCom.Init(Args, 10, File.ReadAllText(strOEM), 600);
            else
                RWXCom.Init(Args, 10, "", 600);

            // officalurl from the OEM text is the site CheckUpdate opens when a newer version
            // exists.
            CheckSystem(RWXCom.GetOEM("officalurl"), Args);//进行系统检测
            TLogin lo = new TLogin();
            RWXCom.LoginOut += RWXCom_LoginOut;
            using (Sunisoft.IrisSkin.SkinEngine se = new Sunisoft.IrisSkin.SkinEngine())     //UI皮肤		
            {
                se.SkinFile = Variable.DataDir + "skin.ssk";
                se.SkinDialogs = false;
                TUserInfo UserInfo;
                // With server location Other the login is prefilled with the component's user name
                // and password and its Value decides; otherwise only DialogResult.OK continues. A
                // refused or cancelled login leaves Main without a main window.
                if (RWXCom.ServiceLoc == EnumerationServerLoc.Other)
                {
                    if (lo.ShowDialog(RWXCom.UserName, RWXCom.Password, out UserInfo).Value)
                    {
                        using (TMainForm mainForm = new TMainForm(UserInfo))
                        {
                            // Set before ShowDialog so RWXCom_LoginOut can close this window.
                            MainForm = mainForm;
                            se.AddContextMenuStrip(mainForm.Group_cms);
                            se.AddContextMenuStrip(mainForm.QQ_cms);
                            mainForm.ShowDialog();
                            // The process ends as soon as the main window closes.
                            Environment.Exit(0);
                        }
                    }
                }
                else if (lo.ShowDialog(out UserInfo) == DialogResult.OK)
                {
                    using (TMainForm mainForm = new TMainForm(UserInfo))
                    {
                        MainForm = mainForm;
                        se.AddContextMenuStrip(mainForm.Group_cms);
                        se.AddContextMenuStrip(mainForm.QQ_cms);
                        mainForm.ShowDialog();
                        Environment.Exit(0);
                    }
                }
            }
        }
        #endregion
        #region 强制掉线处理

        //强制掉线处理
        static void RWXCom_LoginOut(EnumerationOutCauses OutCode)
        {
            if (MainForm != null)
            {
                // Invoke runs Close on the thread that owns the form; the boxes below have no
                // owner since the window is closing.
                MainForm.Invoke(new Action(MainForm.Close));
                switch (OutCode)
                {
                    //使用时间不足，掉线
                    case EnumerationOutCauses.NoPower:
                        MsgBox.Show(MsgBox.MsgBoxType.win7, null, "您的使用时间已到，请联系客服续费。");
                        break;
                    //连接超时，掉线处理
                    case EnumerationOutCauses.Timeout:
                        MsgBox.Show(MsgBox.MsgBoxType.win7, null, "通讯错误。");
                        break;
                    //被强制掉线时调用
                    case EnumerationOutCauses.PassworldError:
                        MsgBox.Show(MsgBox.MsgBoxType.win7, null, "您的登录密码可能被修改或不正确，您被迫下线！请重新登录软件，如还有问题请与管理员联系！");
                        break;
                }
            }
            // Reached for every cause, with or without a main window.
            Environment.Exit(0);
        }

        #endregion

        #region 检测系统

        /// <summary>
        /// CheckUpdate can end the process, so it runs last, after the hosts and time checks.
        /// </summary>
        static void CheckSystem(string Website, string[] args)
        {
            CheckHosts();                       //检测hosts是否被劫持
            CheckTime();                        //检测系统时间
            CheckUpdate(Website, args);                      //检查更新
        }

        /// <summary>
        /// Rewrites the hosts file without the lines mentioning any listed host name, compared in
        /// lower case; nothing is written if no line matches. Kept lines go back in order, each
        /// ended by AppendLine's line break.
        /// </summary>
        static void CheckHosts()
        {
            if (File.Exists(@"C:\Windows\System32\drivers\etc\hosts"))
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    bool NeedRepair = false;
                    using (StreamReader sr = new StreamReader(@"C:\Windows\System32\drivers\etc\hosts", System.Text.Encoding.Default))
                    {
                        while (!sr.EndOfStream)
                        {
                            string ReadLine = sr.ReadLine();
                            // A match anywhere in a line drops the whole line, a commented-out one
                            // too.
                            if (ReadLine.ToLower().IndexOf("vendor-main.example") >= 0 || ReadLine.ToLower().IndexOf("vendor-mail.example") >= 0
                                || ReadLine.ToLower().IndexOf("vendor-group.example") >= 0 || ReadLine.ToLower().IndexOf("vendor-marketing.example") >= 0
                                || ReadLine.ToLower().IndexOf("vendor-software.example") >= 0 || ReadLine.ToLower().IndexOf("vendor-tools.example") >= 0
                                || ReadLine.ToLower().IndexOf("vendor-assist.example") >= 0 || ReadLine.ToLower().IndexOf("vendor-search.example") >= 0
                                || ReadLine.ToLower().IndexOf("vendor-portal.example") >= 0)
                                NeedRepair = true;
                            else
                                sb.AppendLine(ReadLine);
                        }
                    }
                    // The user is told before the write; a read or write failure, such as refused
                    // access, lands in the catch and only shows a message.
                    if (NeedRepair)
                    {
                        MsgBox.Show(MsgBox.MsgBoxType.win7OK, null, "官方检测到您的系统hosts文件被盗版、破解版软件劫持，可能导致软件无法正常运行或软件官网无法打开。\n点击确定后将自动修复，若360等杀毒软件拦截，请允许操作，以便软件可以正常使用！！！");
                        using (StreamWriter sw = new StreamWriter(@"C:\Windows\System32\drivers\etc\hosts", false, System.Text.Encoding.Default))
                        {
                            sw.Write(sb.ToString());
                        }
                    }
                }
                catch
                {
                    MsgBox.Show(MsgBox.MsgBoxType.win7, null, "软件无法恢复您被劫持的hosts文件，请确认是否已经关闭电脑上的杀毒软件或系统感染病毒！\n若还是无法修复，请尝试用360等工具修复一下系统！");
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue means the server time couldn't be read, and the clock is left alone.
        /// </summary>
        static void CheckTime()
        {
            DateTime ServerTime = bfbqf.bfbqf.GetServerTime();
            if (ServerTime != DateTime.MinValue)
            {
                long Off = Math.Abs((ServerTime - DateTime.Now).Ticks);
                // Whole seconds of the absolute difference; one day, 86400 s, or more resets the
                // clock: 25 hours off gives 90000 and resets, 23 hours gives 82800 and doesn't.
                if (Off / TimeSpan.TicksPerSecond >= 86400L)
                {
                    MsgBox.Show(MsgBox.MsgBoxType.win7OK, null, "软件检测到您的系统时间异常。\n这可能会造成您使用软件时发生未知错误，造成软件无法正常使用。\n点击确定后软件将自动帮助你校对系统时间。\n若360等杀毒软件拦截，请允许操作，以便软件可以正常使用！！！");
                    // SetDate's result is ignored, so a refused change passes silently.
                    Time.SetDate(ServerTime);
                }
            }
        }

        /// <summary>
        /// Ends the process when the server can't be reached or reports a version above
        /// Constant.SoftVersion; returns only for an equal or older version.
        /// </summary>
        static void CheckUpdate(string WebURL, string[] args)
        {
            double version = bfbqf.bfbqf.GetSoftVersion("qunchengyuan");
            // 9999.9999 is GetSoftVersion's unreachable marker, tested first since it would also
            // count as newer.
            if (version == 9999.9999)
            {
                MsgBox.Show(MsgBox.MsgBoxType.win7, null, "不能连接到更新服务器，请联系管理员");
                Environment.Exit(0);
            }
            if (version > Constant.SoftVersion)
            {
                // F1 shows one decimal, e.g. 3.21 as 3.2.
                MsgBox.Show(MsgBox.MsgBoxType.win7OK, null, String.Format("软件已升级到 {0:F1} 版，点击确定后软件将自动升级到最新版本。", version));
                NetWork.OpenLink(WebURL);
                try
                {
                    using (Process proc = new Process())
                    {
                        proc.StartInfo.FileName = Application.StartupPath + "\\update.exe";
                        // One argument string: the archive URL, the running executable's file name
                        // and the start arguments joined by spaces, separated by '|'.
                        proc.StartInfo.Arguments = "http://download.vendor-portal.example/tqqcy_update.rar" + "|" + Path.GetFileName(Application.ExecutablePath) + "|" + string.Join(" ", args);
                        proc.StartInfo.UseShellExecute = false;
                        proc.Start();
                    }
                }
                catch
                {
                    MsgBox.Show(MsgBox.MsgBoxType.win7, null, "软件无法自动升级，请到官网下载最新版本。");
                }
                // Exits after the attempt whether update.exe started or not.
                Environment.Exit(0);
            }
        }

        #endregion
    }
}
