using System;
using System.IO;

namespace DepositBankHeists
{
    /// <summary>
    /// Reads Key=Value lines under [Section] headers of a settings file; the file is read again at
    /// each call, and a missing file, section or key reads as "".
    /// </summary>
    public class IniFile
    {
        string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string Read(string key, string section)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (IOException)
            {
                return "";
            }
            string current = "";
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (eq > 0 && current.Equals(section, StringComparison.OrdinalIgnoreCase) && line.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
