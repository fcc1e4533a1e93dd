/*
 * Sets one key in an INI file by reading all lines, changing them in memory and writing the whole
 * file back: a missing section is appended, and a missing key is added at the end of its section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CefGtaLauncher
{
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public void Write(string key, string value, string section)
        {
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
            if (end < 0)
            {
                end = lines.Count;
            }
            int line = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
            if (line < 0)
            {
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines[line] = key + "=" + value;
            }
            File.WriteAllLines(path, lines);
        }
    }
}
