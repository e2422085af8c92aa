using System.IO;

namespace MailSend.Other.Func
{
    public class Image
    {
        /// <summary>
        /// Bytes of an image file to an Image. GDI+ reads the stream lazily, so it stays open for
        /// the image's lifetime.
        /// </summary>
        public static System.Drawing.Image ByteToImage(byte[] Bytes)
        {
            return System.Drawing.Image.FromStream(new MemoryStream(Bytes));
        }
    }
}
