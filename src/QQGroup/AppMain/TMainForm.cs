/*
 * Main window shown after login, holding the two context menus Group_cms and QQ_cms that the start
 * registers with the skin engine.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using bfbqf.UserCenter;

namespace QQGroup.AppMain
{
    /// <summary>
    /// 主窗体. Its lists are not in this program yet: it holds the two context menus that the
    /// start hands to the skin engine.
    /// </summary>
    public class TMainForm : Form
    {
        private IContainer components;
        public ContextMenuStrip Group_cms;
        public ContextMenuStrip QQ_cms;

        public TMainForm(TUserInfo UserInfo)
        {
            InitializeComponent();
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
        /// Menus created with the components container are freed when Dispose disposes that
        /// container.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Group_cms = new ContextMenuStrip(components);
            QQ_cms = new ContextMenuStrip(components);
            this.SuspendLayout();
            //
            // Group_cms
            //
            Group_cms.Name = "Group_cms";
            //
            // QQ_cms
            //
            QQ_cms.Name = "QQ_cms";
            //
            // TMainForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 600);
            this.Name = "TMainForm";
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TMainForm";
            this.ResumeLayout(false);
        }
    }
}
