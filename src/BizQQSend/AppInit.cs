using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace BizQQSend
{
    namespace AppMain
    {
        /// <summary>
        /// 状态改变事件
        /// </summary>
        public delegate void TChangeRun(bool Run);

        /// <summary>
        /// 输出Log消息事件
        /// </summary>
        public delegate void TShowLog(string LogStr);

        namespace SubForm
        {
            /// <summary>
            /// 输出所选表情事件
            /// </summary>
            public delegate void TOutExp(TExpItem ExpItem);
        }
    }
}
