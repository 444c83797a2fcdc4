using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ReadWriteIni
{
    /// <summary>
    /// 读写INI配置文件：[section] lines, each followed by its key=value lines.
    /// </summary>
    public class IniFiles
    {
        private readonly string FileName;

        public IniFiles(string AFileName)
        {
            FileName = AFileName;
        }

        /// <summary>
        /// The default when the file, the section or the key is missing.
        /// </summary>
        public string ReadString(string Section, string Ident, string Default)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, Section, Ident, out _);
            return index < 0 ? Default : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's value, or adds the key (and its section) when missing; every other
        /// line stays.
        /// </summary>
        public void WriteString(string Section, string Ident, string Value)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, Section, Ident, out int sectionEnd);
            string line = Ident + "=" + Value;
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, line);
            }
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(line);
            }
            File.WriteAllLines(FileName, lines);
        }

        public bool ReadBool(string Section, string Ident, bool Default)
        {
            return bool.TryParse(ReadString(Section, Ident, ""), out bool value) ? value : Default;
        }

        public void WriteBool(string Section, string Ident, bool Value)
        {
            WriteString(Section, Ident, Value.ToString());
        }

        private List<string> ReadLines()
        {
            return File.Exists(FileName) ? File.ReadAllLines(FileName).ToList() : new List<string>();
        }

        /// <summary>
        /// The index of the key's line in the section, or -1. sectionEnd is the index after the
        /// section's last key (where a new key goes), or -1 when there is no such section.
        /// </summary>
        private static int FindKey(List<string> lines, string Section, string Ident, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                    continue;
                }
                if (!inSection || line.Length == 0)
                {
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), Ident, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
                sectionEnd = i + 1;
            }
            return -1;
        }
    }
}
