/*
 * Checks the login dialog through its controls while the sign-in component refuses every name and
 * password: empty fields, a refused login, the trial and cancel buttons, the saved user name, OEM
 * title and links, link opening, preset credentials, and a hosts file that locks the login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BizQQSend.AppLogin;
using bfbqf.UserCenter;
using MailSend.Other.Func;
using RWXComLibrary;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        const string Hosts = @"C:\Windows\System32\drivers\etc\hosts";

        /// <summary>
        /// Shows the login as the start does, runs the steps once it is shown, then closes it
        /// with Cancel unless a step closed it.
        /// </summary>
        static DialogResult Show(TLogin lo, Action steps)
        {
            // Steps run inside Shown, while the modal loop is live; if they leave the dialog open
            // without a result, Close ends it, which a modal form reports as Cancel.
            lo.Shown += delegate
            {
                steps();
                if (lo.Visible && lo.DialogResult == DialogResult.None)
                    lo.Close();
            };
            TUserInfo info;
            DialogResult dr = lo.ShowDialog(out info);
            // The out parameter is set even when the dialog is cancelled.
            Assert.NotNull(info);
            return dr;
        }

        static TextBox Field(TLogin lo, string name)
        {
            return Ui.Find<TextBox>(lo, name);
        }

        static List<string> Click(TLogin lo, string button)
        {
            // The returned list is what the tests compare with expected message texts.
            return Ui.Boxes(() => Ui.Find<Button>(lo, button).PerformClick());
        }

        [Fact]
        public void EmptyFieldsAreRefusedBeforeTheService()
        {
            Config.SaveReg("username", "");
            TLogin lo = new TLogin();
            Show(lo, () =>
            {
                Assert.Equal(new[] { "您必须输入用户名" }, Click(lo, "ButtonLogin"));
                Field(lo, "TextUsername").Text = "tester";
                // The password is checked only once a user name is present.
                Assert.Equal(new[] { "您必须输入密码" }, Click(lo, "ButtonLogin"));
                Assert.True(lo.Visible);
            });
        }

        [Fact]
        public void RefusedLoginClearsThePasswordAndStaysOpen()
        {
            TLogin lo = new TLogin();
            Show(lo, () =>
            {
                Field(lo, "TextUsername").Text = "tester";
                Field(lo, "TextPassword").Text = "secret";
                // The sign-in component answers PasswordFalse to every login, so this message is
                // expected.
                Assert.Equal(new[] { "用户名或密码错误！" }, Click(lo, "ButtonLogin"));
                Assert.Equal("", Field(lo, "TextPassword").Text);
                Assert.Equal(DialogResult.None, lo.DialogResult);
                Assert.True(lo.Visible);
            });
        }

        [Fact]
        public void TrialClosesWithOkAndCancelWithCancel()
        {
            TLogin lo = new TLogin();
            List<string> boxes = null;
            // The trial button shows the refusal message yet still closes the dialog with OK.
            Assert.Equal(DialogResult.OK, Show(lo, () => boxes = Click(lo, "ButtonTry")));
            Assert.Equal(new[] { "用户名或密码错误！" }, boxes);
            TLogin other = new TLogin();
            Assert.Equal(DialogResult.Cancel, Show(other, () => Click(other, "ButtonCancel")));
        }

        [Fact]
        public void SavedUserNameIsPrefilledAndFocusGoesToThePassword()
        {
            Config.SaveReg("username", "tester");
            TLogin lo = new TLogin();
            Show(lo, () =>
            {
                Assert.Equal("tester", Field(lo, "TextUsername").Text);
                // With a saved name, focus starts in the password field; with none, in the user
                // name field.
                Assert.Same(Field(lo, "TextPassword"), lo.ActiveControl);
            });
            Config.SaveReg("username", "");
            TLogin empty = new TLogin();
            Show(empty, () => Assert.Same(Field(empty, "TextUsername"), empty.ActiveControl));
        }

        [Fact]
        public void OemTitleAndLinksComeFromTheSignInComponent()
        {
            // OEM text is ';'-separated key=value pairs; title becomes the logo's text and the
            // link addresses the links' Tag.
            RWXCom.Init(new string[0], 10, "title=Demo;reglink=http://reg.test/;changepwlink=http://pw.test/", 600);
            TLogin lo = new TLogin();
            Show(lo, () =>
            {
                Assert.Equal("Demo", Ui.Find<MyPicBox>(lo, "ImageLogo").Text);
                Assert.Equal("http://reg.test/", Ui.Find<LinkLabel>(lo, "LinkLabelRegAccount").Tag);
                Assert.Equal("http://pw.test/", Ui.Find<LinkLabel>(lo, "LinkLabelChangePassword").Tag);
            });
            RWXCom.Init(new string[0], 10, "", 600);
        }

        [Fact]
        public void LinkClickOpensTheOemLinkInTheBrowser()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string opened = Path.Combine(dir, "opened");
            // The script writes the link to a .part file and then renames it, so the file appears
            // only when complete.
            File.WriteAllText(Path.Combine(dir, "browser.sh"), "echo \"$1\" > '" + opened + ".part' && mv '" + opened + ".part' '" + opened + "'\n");
            Environment.SetEnvironmentVariable("BROWSER", "sh " + Path.Combine(dir, "browser.sh"));
            RWXCom.Init(new string[0], 10, "reglink=http://reg.test/", 600);
            TLogin lo = new TLogin();
            Show(lo, () =>
            {
                LinkLabel link = Ui.Find<LinkLabel>(lo, "LinkLabelRegAccount");
                Ui.Call(typeof(LinkLabel), link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
            });
            RWXCom.Init(new string[0], 10, "", 600);
            // The link opens in another process, so the test polls up to 100 × 100 ms, ten
            // seconds, for the file.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("http://reg.test/", File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void GivenNameAndPasswordAreFilledIn()
        {
            TLogin lo = new TLogin();
            TUserInfo info;
            lo.Shown += delegate
            {
                Assert.Equal("tester", Field(lo, "TextUsername").Text);
                Assert.Equal("secret", Field(lo, "TextPassword").Text);
                lo.Close();
            };
            // Preset credentials fill both fields; closing without a login makes Value false.
            Assert.False(lo.ShowDialog("tester", "secret", out info).Value);
        }

        [Fact]
        public void HostsNamingTheListedHostsLocksTheLogin()
        {
            File.WriteAllText(Hosts, "127.0.0.1 localhost\n127.0.0.1 www.Vendor-Two.example\n");
            try
            {
                TLogin lo = new TLogin();
                // Constructing the dialog is enough: both fields are disabled, ButtonLogin is gone
                // and ButtonTry stays.
                Assert.False(Field(lo, "TextUsername").Enabled);
                Assert.False(Field(lo, "TextPassword").Enabled);
                Assert.Empty(lo.Controls.Find("ButtonLogin", true));
                Assert.Single(lo.Controls.Find("ButtonTry", true));
            }
            finally
            {
                // Deleted in every case, so other tests start without a hosts file.
                File.Delete(Hosts);
            }
        }
    }
}
