using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Utility.IniFiles.Light
{
    /// <summary>An ini file as sections of key=value pairs; ';' and '#' lines are comments.</summary>
    public class IniFileLight
    {
        public Dictionary<string, Dictionary<string, string>> Sections { get; } =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reads the file when it exists; otherwise starts empty.</summary>
        public IniFileLight(string fileName)
        {
            if (!File.Exists(fileName)) return;
            Dictionary<string, string> section = null;
            foreach (var raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!Sections.TryGetValue(name, out section))
                        Sections[name] = section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (section != null && line.IndexOf('=') > 0)
                {
                    int eq = line.IndexOf('=');
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }

        public void Save(string fileName)
        {
            var sb = new StringBuilder();
            foreach (var s in Sections)
            {
                sb.Append('[').Append(s.Key).AppendLine("]");
                foreach (var kv in s.Value) sb.Append(kv.Key).Append('=').AppendLine(kv.Value);
                sb.AppendLine();
            }
            File.WriteAllText(fileName, sb.ToString());
        }
    }
}
