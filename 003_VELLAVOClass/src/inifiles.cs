/*
 * Reads and writes key=value settings in an ini file. Every public call rereads the whole file
 * into a list of lines and uses SectionOf to find the section header. It then scans the lines
 * after that header until the next line that starts with '['. KeyOf takes the text before the
 * first '=' as the key and skips ';' comment lines. IniWriteValue changes the list and rewrites
 * the whole file in the encoding that its own ReadLines call detected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VELLAVO.Class
{
    /// <summary>
    /// ini 文件读写，规则同 GetPrivateProfileString/WritePrivateProfileString：
    /// 节名和键名不分大小写，值去掉首尾空白，文件、节或键不存在时返回默认值。
    /// 文件按 Encoding.Default 读，带 BOM 的文件按 BOM 读。
    /// </summary>
    public class inifiles
    {
        private string filename = "";
        /// <summary>
        /// ReadLines replaces this with the detected encoding whenever the file exists, so a file
        /// with a BOM is written back with that same BOM encoding.
        /// </summary>
        private Encoding encoding = Encoding.Default;

        public inifiles(string path)
        {
            filename = path;
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            // A missing file gives an empty list, so reads return the default and a write creates
            // the file holding just the new section.
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return lines;
            using (StreamReader reader = new StreamReader(filename, Encoding.Default, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null) lines.Add(line);
                // The reader only settles its BOM-based encoding once reading has begun, so it is
                // captured after the loop.
                encoding = reader.CurrentEncoding;
            }
            return lines;
        }

        /// <summary>
        /// 返回节所在行号，没有时返回 -1
        /// </summary>
        private static int SectionOf(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string s = lines[i].Trim();
                // For example, "  [ Main ]" trims to "[ Main ]" and its inner " Main " trims to
                // "Main", which matches "main". The first match wins, so a repeated section is
                // never reached.
                if (s.StartsWith("[") && s.EndsWith("]") && string.Equals(s.Substring(1, s.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static bool IsSection(string line)
        {
            // Any line starting with '[' ends the section, even a malformed one such as "[abc".
            return line.TrimStart().StartsWith("[");
        }

        private static string KeyOf(string line)
        {
            int p = line.IndexOf('=');
            // p <= 0 covers a line with no '=' (-1) and a line with an empty key such as "=x" (0).
            if (p <= 0 || line.TrimStart().StartsWith(";")) return null;
            return line.Substring(0, p).Trim();
        }

        public string IniReadValue(string section, string key, string def)
        {
            List<string> lines = ReadLines();
            int start = SectionOf(lines, section);
            if (start < 0) return def;
            for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                if (string.Equals(KeyOf(lines[i]), key, StringComparison.OrdinalIgnoreCase))
                    return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            }
            return def;
        }

        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int start = SectionOf(lines, section);
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int i = start + 1;
                // last tracks the last non-blank line of the section. For example, with
                // "[A]","x=1","","[B]", a new y goes in at index 2, giving
                // "[A]","x=1","y=2","","[B]".
                int last = start;
                for (; i < lines.Count && !IsSection(lines[i]); i++)
                {
                    if (lines[i].Trim() != "") last = i;
                    if (string.Equals(KeyOf(lines[i]), key, StringComparison.OrdinalIgnoreCase)) break;
                }
                // i still inside the section means the loop broke on a matching key, so that line
                // is replaced with the caller's casing of the key.
                if (i < lines.Count && !IsSection(lines[i]))
                    lines[i] = key + "=" + value;
                else
                    lines.Insert(last + 1, key + "=" + value);
            }
            // The value is written exactly as given; reads trim it later.
            File.WriteAllLines(filename, lines.ToArray(), encoding);
        }

        /// <summary>
        /// 节中所有的键名
        /// </summary>
        public string[] GetIdents(string section)
        {
            List<string> idents = new List<string>();
            List<string> lines = ReadLines();
            int start = SectionOf(lines, section);
            if (start < 0) return idents.ToArray();
            for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                string key = KeyOf(lines[i]);
                // Duplicate keys are all returned, in file order.
                if (key != null) idents.Add(key);
            }
            return idents.ToArray();
        }
    }
}
