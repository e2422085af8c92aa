using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace MailSend.Other.Func
{
    /// <summary>
    /// XML settings files, and single values kept under the current user's registry key for the
    /// program.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Null when the file is missing or can't be read as a T.
        /// </summary>
        public static T XmlDeserialize<T>(string FileName) where T : class
        {
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
                }
            }
            catch
            {
                return null;
            }
        }

        public static bool XmlSerialize<T>(string FileName, T Obj)
        {
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(T)).Serialize(fs, Obj);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string RegKey
        {
            get { return @"Software\" + Application.ProductName; }
        }

        /// <summary>
        /// "" for a name never saved.
        /// </summary>
        public static string GetReg(string Name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey))
            {
                return key == null ? "" : System.Convert.ToString(key.GetValue(Name, ""));
            }
        }

        public static void SaveReg(string Name, string Value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKey))
            {
                key.SetValue(Name, Value);
            }
        }
    }
}
