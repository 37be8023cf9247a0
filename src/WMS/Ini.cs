/*
 * Reads and writes key=value entries under [section] headers in a UTF-8 text file. Each call
 * rereads the whole file and locates the key with FindKey. A write then rewrites the whole file.
 * All of this runs under one static lock, and section and key names match case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WMS
{
    /// <summary>
    /// 配置文件读写（UTF-8，托管实现）
    /// </summary>
    public class Ini
    {
        /// <summary>
        /// Static, so every Ini instance shares one lock, even when the instances use different
        /// paths.
        /// </summary>
        private static readonly object locker = new object();
        private readonly string path;

        public Ini(string path)
        {
            this.path = path;
            lock (locker)
            {
                // Creates the folder and an empty file up front, so the first read does not hit a
                // missing file.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, "", Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// 读取键值，节或键不存在时返回空串
        /// </summary>
        public string ReadValue(string section, string key)
        {
            lock (locker)
            {
                List<string> lines = File.ReadAllLines(path, Encoding.UTF8).ToList();
                int index = FindKey(lines, section, key, out _);
                // The value is everything after the first '=', trimmed. For example, "Ip = a=b "
                // gives "a=b".
                return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// 写入键值，节或键不存在时添加
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            lock (locker)
            {
                List<string> lines = File.ReadAllLines(path, Encoding.UTF8).ToList();
                int index = FindKey(lines, section, key, out int end);
                if (index >= 0)
                {
                    lines[index] = key + "=" + value;
                }
                else if (end >= 0)
                {
                    // Inserted just after the section's last non-blank line, so any blank lines
                    // that follow stay after the new key.
                    lines.Insert(end, key + "=" + value);
                }
                else
                {
                    // A missing section is appended at the end of the file, together with the key.
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                File.WriteAllLines(path, lines, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 查找键所在行；end 为节末尾（节不存在时为 -1）
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection)
                    {
                        // Reaching the next header ends the search. end still points just after
                        // the matched section's last entry.
                        return -1;
                    }
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        // end starts just below the header, so new keys in an empty section go
                        // directly under it.
                        end = i + 1;
                    }
                    continue;
                }
                if (!inSection || line.Length == 0)
                {
                    continue;
                }
                end = i + 1;
                int eq = line.IndexOf('=');
                // Lines with no '=', or with '=' in first position, never match but still move end
                // forward.
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
