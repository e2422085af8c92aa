/*
 * Checks that TGlobalSettings survives a save and load through its file constructor. It also
 * checks that load and save failures return false and leave the values unchanged. Each test works
 * in its own random temp path.
 */
using System.IO;
using QQGroup.AppObject;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        static string Fresh()
        {
            // The path is only generated; nothing is created at it.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void SavedSettingsLoadBackFromAFreshFolder()
        {
            // The Data folder does not exist yet, so SaveSetting must create it in order to return
            // true.
            string file = Path.Combine(Fresh(), "Data", "Setting.cfg");
            Variable.TGlobalSettings settings = new Variable.TGlobalSettings();
            settings.LoginUsername = "tester";
            settings.QQ_Text_Format = "{QQ}";
            settings.QQ_Excel_Include_Age = false;
            Assert.True(settings.SaveSetting(file));

            Variable.TGlobalSettings loaded = new Variable.TGlobalSettings(file);
            Assert.Equal("tester", loaded.LoginUsername);
            Assert.Equal("{QQ}", loaded.QQ_Text_Format);
            Assert.False(loaded.QQ_Excel_Include_Age);
            // Never set before saving, so its default of true must survive the round trip.
            Assert.True(loaded.QQ_Excel_Include_Nick);
        }

        [Fact]
        public void MissingOrUnreadableFileKeepsTheValuesAndAnswersFalse()
        {
            string dir = Fresh();
            Directory.CreateDirectory(dir);
            string bad = Path.Combine(dir, "Setting.cfg");
            File.WriteAllText(bad, "not xml");
            // A missing file leaves the defaults: an empty username and AddHeader set to true.
            Variable.TGlobalSettings settings = new Variable.TGlobalSettings(Path.Combine(dir, "missing.cfg"));
            Assert.Equal("", settings.LoginUsername);
            Assert.True(settings.QQ_Excel_AddHeader);
            settings.LoginUsername = "kept";
            // Unparsable content makes LoadSetting return false without changing the values
            // already set.
            Assert.False(settings.LoadSetting(bad));
            Assert.Equal("kept", settings.LoginUsername);
        }

        [Fact]
        public void SaveReportsFailureAsFalse()
        {
            // GetTempFileName creates a real file, so using it as a folder makes the save fail,
            // which must come back as false rather than an exception.
            string file = Path.GetTempFileName();
            Assert.False(new Variable.TGlobalSettings().SaveSetting(Path.Combine(file, "Setting.cfg")));
        }
    }
}
