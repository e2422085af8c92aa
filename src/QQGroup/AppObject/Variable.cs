/*
 * Keeps a process-wide settings object loaded from Setting.cfg in the Data folder beside the
 * executable when Variable is first used. TGlobalSettings holds a login name, two text formats and
 * Excel export flags; LoadSetting copies each field from a deserialized copy onto this instance,
 * and SaveSetting writes this instance back after ensuring the folder exists.
 */
using System.Windows.Forms;
using MailSend.Other.Func;
using System.IO;

namespace QQGroup.AppObject
{
    public class Variable
    {
        /// <summary>
        /// Static initializers run in textual order, so this must stay above GlobalSettings;
        /// otherwise DataDir is still null and the path becomes just "Setting.cfg".
        /// </summary>
        public static string DataDir = Application.StartupPath + "\\Data\\";
        public static TGlobalSettings GlobalSettings = new TGlobalSettings(DataDir + "Setting.cfg");

        public Variable()
        {
        }

        public class TGlobalSettings
        {
            public string LoginUsername = "";
            public string Group_Text_Format = "";
            public string QQ_Text_Format = "";
            public bool QQ_Excel_AddHeader = true;

            public bool QQ_Excel_Include_QQ = true;
            public bool QQ_Excel_Include_Nick = true;
            public bool QQ_Excel_Include_Gender = true;
            public bool QQ_Excel_Include_Age = true;
            public bool QQ_Excel_Include_Group = true;
            public bool QQ_Excel_Include_Auth = true;

            public TGlobalSettings()
            {
            }

            public TGlobalSettings(string FileName)
                : this()
            {
                LoadSetting(FileName);
            }

            public bool LoadSetting(string FileName)
            {
                TGlobalSettings setting = Config.XmlDeserialize<TGlobalSettings>(FileName);
                // A null result leaves the defaults (empty strings, all flags true) untouched and
                // reports false.
                if (setting != null)
                {
                    LoginUsername = setting.LoginUsername;
                    Group_Text_Format = setting.Group_Text_Format;
                    QQ_Text_Format = setting.QQ_Text_Format;

                    QQ_Excel_AddHeader = setting.QQ_Excel_AddHeader;

                    QQ_Excel_Include_QQ = setting.QQ_Excel_Include_QQ;
                    QQ_Excel_Include_Nick = setting.QQ_Excel_Include_Nick;
                    QQ_Excel_Include_Gender = setting.QQ_Excel_Include_Gender;
                    QQ_Excel_Include_Age = setting.QQ_Excel_Include_Age;
                    QQ_Excel_Include_Group = setting.QQ_Excel_Include_Group;
                    QQ_Excel_Include_Auth = setting.QQ_Excel_Include_Auth;

                    return true;
                }
                return false;
            }

            public bool SaveSetting(string FileName)
            {
                // Any exception from folder creation or serialization is turned into false.
                try
                {
                    // A bare name like "a.cfg" has an empty directory part, so creation uses the
                    // full path, which is the current directory.
                    if (!Directory.Exists(Path.GetDirectoryName(FileName)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
                    }
                    return Config.XmlSerialize<TGlobalSettings>(FileName, this);
                }
                catch
                {
                    return false;
                }
            }
        }

    }
}
