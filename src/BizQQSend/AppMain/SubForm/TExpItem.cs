/*
 * One emoticon: its name, its code text, its cell rectangle on the picker form, and its image.
 */
using System.Drawing;

namespace BizQQSend.AppMain.SubForm
{
    /// <summary>
    /// 表情项：名称、代码、在表情窗体上的位置和图片
    /// </summary>
    public class TExpItem
    {
        public string Name;
        public string ExpStr;
        public Rectangle ExpRect;
        public Image ExpImage;
    }
}
