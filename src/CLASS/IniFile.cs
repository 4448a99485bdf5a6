using System;
using System.IO;

namespace TRANSPORTMANAGEMENTSOFTWARE.CLASS
{
    // Reads key=value pairs under [SECTION] headers of an .ini file.
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) return "";
            string section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(section, Section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
