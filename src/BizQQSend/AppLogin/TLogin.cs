/*
 * Runs the login dialog. The constructor applies a skin, fills in the saved user name and scans
 * the system hosts file, disabling the input boxes and taking off the login button when certain
 * host names appear or the file can't be read. The ShowDialog overloads set the banner title and
 * link targets from OEM values before showing the dialog. Both the login and trial buttons go
 * through Login, which sets DialogResult to OK only on success, closing the dialog, and then saves
 * the user name.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using bfbqf.UserCenter;


namespace BizQQSend.AppLogin
{
	public class TLogin : Form
	{
		private IContainer components;
		private GroupBox GroupBoxLogin;
		private LinkLabel LinkLabelRegAccount;
		private LinkLabel LinkLabelChangePassword;
		private Label LabelPassword;
		private Label LabelUsername;
		private TextBox TextPassword;
		private TextBox TextUsername;
		private MyPicBox ImageLogo;
		private Button ButtonTry;
		private Button ButtonLogin;
		private Button ButtonCancel;
		private Sunisoft.IrisSkin.SkinEngine SkinEngine;

		#region 变量和属性
		public TLogin()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			
			// This runs after InitializeComponent, which sets SkinFile to null; reversing the
			// order would leave the form unskinned.
			SkinEngine.SkinFile = Application.StartupPath + @"\Data\Skin\Skin.ssk";
			
			TextUsername.Text = MailSend.Other.Func.Config.GetReg("username");
			
			//CheckHost
			if(File.Exists(@"C:\Windows\System32\drivers\etc\hosts"))
			{
				try
				{
					using (StreamReader sr = new StreamReader(@"C:\Windows\System32\drivers\etc\hosts",Encoding.Default))
					{
						while(!sr.EndOfStream)
						{
							string str = sr.ReadLine();
							// Each line is lower-cased and checked for four host names, and the
							// first match stops the scan.
							if((str.ToLower().IndexOf("vendor-one.example") >= 0) || (str.ToLower().IndexOf("vendor-two.example") >= 0) || (str.ToLower().IndexOf("vendor-three.example") >= 0) || (str.ToLower().IndexOf("vendor-four.example") >= 0))
							{
								TextUsername.Enabled = false;
								TextPassword.Enabled = false;
								Container.Remove(ButtonLogin);
								break;
							}
						}
					}
				}
				catch
				{
					// Any read error leads to the same lockout as a match.
					TextUsername.Enabled = false;
					TextPassword.Enabled = false;
					Controls.Remove(ButtonLogin);
				}
			}
		}

		/// <summary>
		/// This hides Form.ShowDialog rather than overriding it, so a call through a Form reference
		/// skips the OEM title and link setup.
		/// </summary>
		public DialogResult ShowDialog() {
			ImageLogo.Text = RWXComLibrary.RWXCom.GetOEM("title");
			LinkLabelRegAccount.Tag = RWXComLibrary.RWXCom.GetOEM("reglink");
			LinkLabelChangePassword.Tag = RWXComLibrary.RWXCom.GetOEM("changepwlink");
			return base.ShowDialog();
		}

		/// <summary>
		/// Runs the dialog and hands out the logged-in user for the main window.
		/// </summary>
		public DialogResult ShowDialog(out TUserInfo UserInfo) {
			DialogResult dr = ShowDialog();
			// UserInfo is a fresh TUserInfo whatever the dialog result is.
			UserInfo = new TUserInfo();
			return dr;
		}

		/// <summary>
		/// Fills in the user name and password first; true when the dialog closes with OK.
		/// </summary>
		public bool? ShowDialog(string Username, string Password, out TUserInfo UserInfo) {
			TextUsername.Text = Username;
			TextPassword.Text = Password;
			// The result is never null: OK gives true, and every other result gives false.
			return ShowDialog(out UserInfo) == DialogResult.OK;
		}
		#endregion

        private void ButtonTry_Click(object sender, EventArgs e)
        {
            // DialogResult becomes OK after Login returns, whatever login status came back.
            this.Login("Test", "Test");
            this.DialogResult = DialogResult.OK;
        }
        //登录按钮点击
		private void ButtonLogin_Click(object sender,EventArgs e)
		{
			// Empty fields are caught here before any login call, and the user name is checked
			// first.
			if(TextUsername.Text == string.Empty)
			{
				MailSend.Other.Func.MsgBox.ShowErrorBox("您必须输入用户名");
				TextUsername.Focus();
				return;
			}
			
			if(TextPassword.Text == String.Empty)
			{
				MailSend.Other.Func.MsgBox.ShowErrorBox("您必须输入密码");
				TextPassword.Focus();
				return;
			}
			
			Login(TextUsername.Text, TextPassword.Text);
		}

		private void Login(string username, string password)
		{
			// ☆★☆★☆★☆★☆★☆★☆★☆★☆★☆★
			// 登陆软件
			RWXComLibrary.Enumeration.EnumerationLoginStatus LoginStatus = RWXComLibrary.RWXCom.Login(username,password,"qiyeqq");
			switch (LoginStatus)
			{
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.Unkonw:
					MailSend.Other.Func.MsgBox.ShowErrorBox("未知错误！");break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.Timeout:
					MailSend.Other.Func.MsgBox.ShowErrorBox("登陆超时！"); break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.Logged:
					MailSend.Other.Func.MsgBox.ShowErrorBox("同一帐号同一时间只能一人登录！！！\n如果您上次异常退出程序，请1-2分钟后尝试重新登录。");break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.PasswordFalse:
					MailSend.Other.Func.MsgBox.ShowErrorBox("用户名或密码错误！");
					TextPassword.Text = "";
					TextPassword.Focus(); break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.PasswordIsEmpty:
					MailSend.Other.Func.MsgBox.ShowErrorBox("请输入密码");
					TextPassword.Focus(); break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.UsernameIsEmpty:
					MailSend.Other.Func.MsgBox.ShowErrorBox("请输入用户名" );
					TextUsername.Focus(); break;
				case RWXComLibrary.Enumeration.EnumerationLoginStatus.Success:
					// On a modal form, setting DialogResult closes it once the handler returns;
					// the other cases leave it unchanged, so the dialog stays open.
					DialogResult = DialogResult.OK; break;
			}
			// A status not listed above shows no message and also returns here.
			if(DialogResult != DialogResult.OK)
			{
				return;
			}
			
			// This is saved under the same key the constructor reads, so the next login is
			// prefilled.
			MailSend.Other.Func.Config.SaveReg("username",username);
			// 判断是否为试用账号
			if (RWXComLibrary.RWXCom.UserType != RWXComLibrary.Enumeration.EnumerationUserType.BuyUser)
			{
                MailSend.Other.Func.MsgBox.ShowInfoBox("普通账号只可以“连续发送30条消息”或“连续添加30个好友”\n若想无限制使用请联系客服购买。");
			}
		}

		//链接按钮点击
		private void LinkLabelChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Both link labels share this handler; the Tag holds the target, which is set at
            // design time and replaced in ShowDialog.
            MailSend.Other.Func.NetWork.OpenLink(((Label)sender).Tag);
		}

		//窗口显示后，根据用户名是否为空，设置焦点
		private void TLogin_Shown(object sender,EventArgs e) {
			if(!string.IsNullOrEmpty(TextUsername.Text)) {
				TextPassword.Focus();
			}else {
				TextUsername.Focus();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This sets up the dialog's layout and wiring; the login button is the AcceptButton, so
		/// Enter triggers it, and the cancel button closes the dialog with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TLogin));
			GroupBoxLogin = new GroupBox();
			LinkLabelRegAccount = new LinkLabel();
			LinkLabelChangePassword = new LinkLabel();
			LabelPassword = new Label();
			LabelUsername = new Label();
			TextPassword = new TextBox();
			TextUsername = new TextBox();
			ImageLogo = new MyPicBox();
			ButtonTry = new Button();
			ButtonLogin = new Button();
			ButtonCancel = new Button();
			SkinEngine = new Sunisoft.IrisSkin.SkinEngine(this);
			GroupBoxLogin.SuspendLayout();
			((ISupportInitialize)ImageLogo).BeginInit();
			this.SuspendLayout();
			//
			// GroupBoxLogin
			//
			GroupBoxLogin.Controls.Add(LinkLabelRegAccount);
			GroupBoxLogin.Controls.Add(LinkLabelChangePassword);
			GroupBoxLogin.Controls.Add(LabelPassword);
			GroupBoxLogin.Controls.Add(LabelUsername);
			GroupBoxLogin.Controls.Add(TextPassword);
			GroupBoxLogin.Controls.Add(TextUsername);
			GroupBoxLogin.Location = new Point(11, 79);
			GroupBoxLogin.Name = "GroupBoxLogin";
			GroupBoxLogin.Size = new Size(325, 96);
			GroupBoxLogin.TabIndex = 13;
			GroupBoxLogin.TabStop = false;
			//
			// LinkLabelRegAccount
			//
			LinkLabelRegAccount.AutoSize = true;
			LinkLabelRegAccount.LinkBehavior = LinkBehavior.HoverUnderline;
			LinkLabelRegAccount.Location = new Point(175, 73);
			LinkLabelRegAccount.Name = "LinkLabelRegAccount";
			LinkLabelRegAccount.Size = new Size(107, 12);
			LinkLabelRegAccount.TabIndex = 0;
			LinkLabelRegAccount.TabStop = true;
			LinkLabelRegAccount.Tag = "http://validate.example/reg.asp?softid=qiyeqq";
			LinkLabelRegAccount.Text = "注册账号/找回密码";
			LinkLabelRegAccount.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelChangePassword_LinkClicked);
			//
			// LinkLabelChangePassword
			//
			LinkLabelChangePassword.AutoSize = true;
			LinkLabelChangePassword.LinkBehavior = LinkBehavior.HoverUnderline;
			LinkLabelChangePassword.Location = new Point(92, 73);
			LinkLabelChangePassword.Name = "LinkLabelChangePassword";
			LinkLabelChangePassword.Size = new Size(53, 12);
			LinkLabelChangePassword.TabIndex = 0;
			LinkLabelChangePassword.TabStop = true;
			LinkLabelChangePassword.Tag = "http://validate.example/user.asp?softid=qiyeqq";
			LinkLabelChangePassword.Text = "修改密码";
			LinkLabelChangePassword.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelChangePassword_LinkClicked);
			//
			// LabelPassword
			//
			LabelPassword.Location = new Point(6, 47);
			LabelPassword.Name = "LabelPassword";
			LabelPassword.Size = new Size(80, 20);
			LabelPassword.TabIndex = 3;
			LabelPassword.Text = "密  码：";
			LabelPassword.TextAlign = ContentAlignment.MiddleRight;
			//
			// LabelUsername
			//
			LabelUsername.Location = new Point(6, 21);
			LabelUsername.Name = "LabelUsername";
			LabelUsername.Size = new Size(80, 20);
			LabelUsername.TabIndex = 2;
			LabelUsername.Text = "用户名：";
			LabelUsername.TextAlign = ContentAlignment.MiddleRight;
			//
			// TextPassword
			//
			TextPassword.Location = new Point(92, 46);
			TextPassword.Name = "TextPassword";
			TextPassword.PasswordChar = '*';
			TextPassword.Size = new Size(190, 21);
			TextPassword.TabIndex = 1;
			//
			// TextUsername
			//
			TextUsername.Location = new Point(92, 19);
			TextUsername.Name = "TextUsername";
			TextUsername.Size = new Size(190, 21);
			TextUsername.TabIndex = 0;
			//
			// ImageLogo
			//
			ImageLogo.Font = new Font("楷体", 24F, FontStyle.Bold, GraphicsUnit.Pixel);
			ImageLogo.Image = Properties.Resources.NewBanners;
			ImageLogo.Location = new Point(0, 0);
			ImageLogo.Name = "ImageLogo";
			ImageLogo.Size = new Size(350, 70);
			ImageLogo.TabIndex = 4;
			ImageLogo.TabStop = false;
			ImageLogo.TextColor = Color.White;
			ImageLogo.TextRectangle = new Rectangle(0, 0, 300, 70);
			//
			// ButtonTry
			//
			ButtonTry.Location = new Point(11, 181);
			ButtonTry.Name = "ButtonTry";
			ButtonTry.Size = new Size(75, 23);
			ButtonTry.TabIndex = 15;
			ButtonTry.Text = "免费试用";
			ButtonTry.UseVisualStyleBackColor = true;
			ButtonTry.Click += new EventHandler(ButtonTry_Click);
			//
			// ButtonLogin
			//
			ButtonLogin.Location = new Point(180, 181);
			ButtonLogin.Name = "ButtonLogin";
			ButtonLogin.Size = new Size(75, 23);
			ButtonLogin.TabIndex = 14;
			ButtonLogin.Text = "登录";
			ButtonLogin.UseVisualStyleBackColor = true;
			ButtonLogin.Click += new EventHandler(ButtonLogin_Click);
			//
			// ButtonCancel
			//
			ButtonCancel.DialogResult = DialogResult.Cancel;
			ButtonCancel.Location = new Point(261, 181);
			ButtonCancel.Name = "ButtonCancel";
			ButtonCancel.Size = new Size(75, 23);
			ButtonCancel.TabIndex = 16;
			ButtonCancel.Text = "取消";
			ButtonCancel.UseVisualStyleBackColor = true;
			//
			// SkinEngine
			//
			SkinEngine.SerialNumber = "";
			SkinEngine.SkinDialogs = false;
			SkinEngine.SkinFile = null;
			//
			// TLogin
			//
			AcceptButton = ButtonLogin;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			CancelButton = ButtonCancel;
			ClientSize = new Size(349, 207);
			this.Controls.Add(GroupBoxLogin);
			this.Controls.Add(ImageLogo);
			this.Controls.Add(ButtonTry);
			this.Controls.Add(ButtonLogin);
			this.Controls.Add(ButtonCancel);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "TLogin";
			StartPosition = FormStartPosition.CenterParent;
			this.Text = "登录";
			Shown += new EventHandler(TLogin_Shown);
			GroupBoxLogin.ResumeLayout(false);
			GroupBoxLogin.PerformLayout();
			((ISupportInitialize)ImageLogo).EndInit();
			this.ResumeLayout(false);
		}
	}
}
