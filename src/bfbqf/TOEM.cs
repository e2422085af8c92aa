/*
 * Reads key=value lines into a dictionary and answers lookups by key.
 */
using System.Collections.Generic;
using System.IO;

namespace bfbqf
{
    /// <summary>
    /// OEM settings file: key=value lines.
    /// </summary>
    public class TOEM
    {
        private readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public void LoadFile(string FileName)
        {
            foreach (string line in File.ReadAllLines(FileName))
            {
                int i = line.IndexOf('=');
                // Splits at the first '=': "a = b=c" gives key "a" and value "b=c"; lines without
                // '=' or starting with it are skipped, and a later duplicate key replaces the
                // earlier one.
                if (i > 0)
                    Values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }

        /// <summary>
        /// "" for a key the file lacks.
        /// </summary>
        public string GetStr(string Key)
        {
            string value;
            return Values.TryGetValue(Key, out value) ? value : "";
        }
    }
}
