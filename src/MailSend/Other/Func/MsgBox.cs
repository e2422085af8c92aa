/*
 * Modal message boxes captioned with the product name, each with an OK button only.
 */
using System.Windows.Forms;

namespace MailSend.Other.Func
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class MsgBox
    {
        public enum MsgBoxType
        {
            /// <summary>警告</summary>
            win7,
            /// <summary>确认提示</summary>
            win7OK
        }

        /// <summary>
        /// win7OK shows the information icon and any other type the warning icon; Owner may be
        /// null, as the start passes it.
        /// </summary>
        public static DialogResult Show(MsgBoxType Type, IWin32Window Owner, string Text)
        {
            return MessageBox.Show(Owner, Text, Application.ProductName, MessageBoxButtons.OK,
                Type == MsgBoxType.win7OK ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shown without an owner window, with the error icon.
        /// </summary>
        public static DialogResult ShowErrorBox(string Text)
        {
            return MessageBox.Show(Text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowInfoBox(string Text)
        {
            return MessageBox.Show(Text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
