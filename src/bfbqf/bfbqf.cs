using System;
using System.Globalization;
using System.Net;
using System.Text;
using MailSend.Other.Func;

namespace bfbqf
{
    /// <summary>
    /// Calls to the maker's server.
    /// </summary>
    public class bfbqf
    {
        const string ServerUrl = "http://validate.vendor-portal.example/";

        /// <summary>
        /// The server's time, read from the Date header of its answer; DateTime.MinValue when the
        /// server can't be reached.
        /// </summary>
        public static DateTime GetServerTime()
        {
            try
            {
                WebRequest request = WebRequest.Create(ServerUrl);
                request.Timeout = 20000;
                using (WebResponse response = request.GetResponse())
                {
                    return DateTime.Parse(response.Headers["Date"], CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The newest version of the software; 9999.9999 when the server can't be reached.
        /// </summary>
        public static double GetSoftVersion(string SoftId)
        {
            double version;
            string text = NetWork.GetUrlText(ServerUrl + "version.txt?softid=" + SoftId, Encoding.UTF8, 20);
            if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                return version;
            return 9999.9999;
        }
    }
}
