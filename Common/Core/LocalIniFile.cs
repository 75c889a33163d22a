/*
 * The client's local settings file (local.ini in the user's FilmDesigner folder), in INI form:
 * "[SECTION]" lines followed by "KEY=value" lines. A missing file, section or key reads as an
 * empty string.
 */
using System;
using System.IO;

namespace Core
{
    public static class LocalIniFile
    {
        public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FilmDesigner", "local.ini");

        public static string GetStringValue(string section, string key)
        {
            if (!File.Exists(FilePath))
                return string.Empty;
            string current = null;
            foreach (var raw in File.ReadAllLines(FilePath))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                var i = line.IndexOf('=');
                if (i > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(i + 1).Trim();
            }
            return string.Empty;
        }
    }
}
