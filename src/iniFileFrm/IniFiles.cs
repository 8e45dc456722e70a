/*
 * Each public call loads all lines, finds the section header with FindSection, bounds the section
 * at the next header with SectionEnd, and locates a key line with FindKey. IniWriteValue then
 * replaces, inserts or appends one line and writes the whole list back. Keys above the first
 * header are never found.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace iniFileFrm
{
    /// <summary>
    /// Reads and writes one INI file in managed code, so it also runs where kernel32's profile
    /// functions do not exist. Section and key names match without regard to case; every call
    /// reads the file again, and a write keeps every other line as it was.
    /// </summary>
    public class IniFiles
    {
        /// <summary>
        /// Because each call reads the file anew, changing path redirects all later calls.
        /// </summary>
        public string path;

        public IniFiles(string INIPath)
        {
            path = INIPath;
        }

        private List<string> ReadLines()
        {
            // A missing file gives an empty list, so reads return null and a write creates the
            // file.
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        private static bool IsSection(string line)
        {
            // Trimming lets indented headers count. Note that "[]" counts as a section with an
            // empty name.
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]");
        }

        /// <summary>
        /// 查找节所在的行，没有则返回-1
        /// </summary>
        private static int FindSection(List<string> lines, string Section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Brackets are stripped and the inner text is trimmed, so "[ Main ]" matches
                // "main". The first matching header wins.
                if (IsSection(line) && string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 节的结束行（下一个节或文件末尾）
        /// </summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            // The result is exclusive. For example, in ["[A]","x=1","[B]"] with start 0 it returns
            // 2, and for the last section it returns lines.Count.
            int end = start + 1;
            while (end < lines.Count && !IsSection(lines[end]))
            {
                end++;
            }
            return end;
        }

        /// <summary>
        /// 在从start行开始的节中查找键所在的行，没有该节或键则返回-1
        /// </summary>
        private static int FindKey(List<string> lines, int start, string Key)
        {
            // FindSection's -1 is passed straight in, so a missing section must stop here.
            if (start < 0)
            {
                return -1;
            }
            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                int split = lines[i].IndexOf('=');
                // The condition split > 0 skips lines without '=' and lines that begin with '='.
                // The first matching key in the section wins.
                if (split > 0 && string.Equals(lines[i].Substring(0, split).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 读取节中所有的"键=值"行，文件中没有该节则返回null
        /// </summary>
        public string[] GetSection(string Section)
        {
            List<string> lines = ReadLines();
            int start = FindSection(lines, Section);
            if (start < 0)
            {
                return null;
            }
            List<string> keys = new List<string>();
            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                // Uses the same rule as FindKey. The whole trimmed line is returned, so " a = 1 "
                // gives "a = 1" and the caller splits it.
                if (lines[i].IndexOf('=') > 0)
                {
                    keys.Add(lines[i].Trim());
                }
            }
            return keys.ToArray();
        }

        /// <summary>
        /// 读取键值，没有该键则返回null
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, FindSection(lines, Section), Key);
            if (index < 0)
            {
                return null;
            }
            // The value is everything after the first '=', trimmed, so "k = a=b" gives "a=b". An
            // empty value gives "", not null.
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入键值，文件、节或键不存在时新建
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = ReadLines();
            // The key is written without spaces and replaces the old line entirely, including its
            // spacing.
            string line = Key + "=" + Value;
            int start = FindSection(lines, Section);
            int index = FindKey(lines, start, Key);
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (start >= 0)
            {
                // 插入到该节最后一个非空行之后
                int end = SectionEnd(lines, start);
                // Blank lines at the end of a section stay after the new key. For example,
                // ["[A]","x=1","","[B]"] becomes ["[A]","x=1","y=2","","[B]"].
                while (end > start + 1 && lines[end - 1].Trim() == "")
                {
                    end--;
                }
                lines.Insert(end, line);
            }
            else
            {
                // A new section is appended at the end of the file.
                lines.Add("[" + Section + "]");
                lines.Add(line);
            }
            // The whole file is rewritten from the list.
            File.WriteAllLines(path, lines);
        }
    }
}
