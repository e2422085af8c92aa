// Stand-in for the sign-in and licence service component. The real one talks to the maker's
// licence server; this one always refuses: Login answers PasswordFalse, the user has never
// bought, and LoginOut is never raised by itself. GetOEM answers from the OEM text given to Init.
using RWXComLibrary.Enumeration;

namespace RWXComLibrary
{
    public delegate void LoginOutHandler(EnumerationOutCauses OutCode);

    public static class RWXCom
    {
        private static string OEMText = "";

        public static event LoginOutHandler LoginOut;

        public static EnumerationServerLoc ServiceLoc
        {
            get { return EnumerationServerLoc.Local; }
        }

        public static string UserName
        {
            get { return ""; }
        }

        public static string Password
        {
            get { return ""; }
        }

        public static EnumerationUserType UserType
        {
            get { return EnumerationUserType.TryUser; }
        }

        public static void Init(string[] args, int softId, string oemText, int seconds)
        {
            OEMText = oemText ?? "";
        }

        /// <summary>
        /// The OEM text is key=value pairs split by ';'; a key it lacks gives "".
        /// </summary>
        public static string GetOEM(string key)
        {
            foreach (string pair in OEMText.Split(';'))
            {
                int i = pair.IndexOf('=');
                if (i > 0 && pair.Substring(0, i).Trim() == key)
                {
                    return pair.Substring(i + 1).Trim();
                }
            }
            return "";
        }

        public static EnumerationLoginStatus Login(string username, string password, string softKey)
        {
            return EnumerationLoginStatus.PasswordFalse;
        }
    }

    namespace Enumeration
    {
        public enum EnumerationLoginStatus { Unkonw, Timeout, Logged, PasswordFalse, PasswordIsEmpty, UsernameIsEmpty, Success }

        public enum EnumerationUserType { BuyUser, TryUser }

        public enum EnumerationServerLoc { Other, Local }

        public enum EnumerationOutCauses { NoPower, Timeout, PassworldError }
    }
}
