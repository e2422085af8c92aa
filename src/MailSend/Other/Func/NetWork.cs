using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace MailSend.Other.Func
{
    public class NetWork
    {
        /// <summary>
        /// Opens the link in the default browser, through xdg-open where the system refuses a URL
        /// (Mono on Linux); a link that can't be opened is passed over.
        /// </summary>
        public static void OpenLink(object Url)
        {
            try
            {
                Process.Start(Convert.ToString(Url));
            }
            catch
            {
                try
                {
                    Process.Start("xdg-open", Convert.ToString(Url));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The page's text in that encoding, or "" when it can't be fetched within the time-out.
        /// </summary>
        public static string GetUrlText(string Url, Encoding Encoding, int Seconds)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Timeout = Seconds * 1000;
                request.ReadWriteTimeout = Seconds * 1000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding))
                {
                    return sr.ReadToEnd();
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
