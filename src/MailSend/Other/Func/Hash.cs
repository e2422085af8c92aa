using System;

namespace MailSend.Other.Func
{
    public class Hash
    {
        /// <summary>
        /// Base64 text to the bytes it encodes.
        /// </summary>
        public static byte[] Base64_Decoding(string Text)
        {
            return Convert.FromBase64String(Text);
        }
    }
}
