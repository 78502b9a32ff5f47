using System;
using System.Collections.Generic;
using System.IO;

namespace Utility
{
    /// <summary>
    /// Reads and writes the instrument's INI file, ApplicationSettings.iniPathInstrument, made of
    /// [Section] lines each followed by its key=value lines. Section and key names match in any
    /// letter case, as in the Windows profile functions.
    /// </summary>
    public static class IniFiles
    {
        /// <summary>
        /// The folder that the executable lives in.
        /// </summary>
        public static string GetInstrumentDataFilePath(string exePath)
        {
            return Path.GetDirectoryName(Path.GetFullPath(exePath));
        }

        /// <summary>
        /// Returns null when the file, the section or the key is absent.
        /// </summary>
        public static string ReadInstrumentIni(string section, string key)
        {
            var lines = ReadLines();
            var index = FindKey(lines, FindSection(lines, section), key);
            return index < 0 ? null : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Sets the key in its section, adding the section, or the file, where it is missing. Every
        /// other section and key stays. A null key removes the whole section.
        /// </summary>
        public static void WriteInstrumentIni(string section, string key, string value)
        {
            var lines = ReadLines();
            var start = FindSection(lines, section);

            if (key == null)
            {
                if (start >= 0)
                {
                    lines.RemoveRange(start, SectionEnd(lines, start) - start);
                }
            }
            else if (start < 0)
            {
                lines.Add($"[{section}]");
                lines.Add($"{key}={value}");
            }
            else
            {
                var index = FindKey(lines, start, key);
                if (index >= 0)
                {
                    lines[index] = $"{key}={value}";
                }
                else
                {
                    lines.Insert(SectionEnd(lines, start), $"{key}={value}");
                }
            }

            File.WriteAllLines(ApplicationSettings.iniPathInstrument, lines);
        }

        private static List<string> ReadLines()
        {
            return File.Exists(ApplicationSettings.iniPathInstrument)
                ? new List<string>(File.ReadAllLines(ApplicationSettings.iniPathInstrument))
                : new List<string>();
        }

        private static bool IsSection(string line)
        {
            return line.TrimStart().StartsWith("[");
        }

        private static int FindSection(List<string> lines, string section)
        {
            return lines.FindIndex(line => IsSection(line) &&
                string.Equals(line.Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The index of the line after the section's last line: the next section's header or the
        /// end of the file.
        /// </summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            var next = lines.FindIndex(start + 1, IsSection);
            return next < 0 ? lines.Count : next;
        }

        private static int FindKey(List<string> lines, int start, string key)
        {
            return start < 0 ? -1 : lines.FindIndex(start + 1, SectionEnd(lines, start) - start - 1, line =>
                line.Contains("=") &&
                string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase));
        }
    }
}
