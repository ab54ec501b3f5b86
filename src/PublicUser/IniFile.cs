/*
 * Reads single values from an INI-style text file located relative to the program directory,
 * rereading the whole file on every call. A section header turns matching on or off, the first
 * matching key=value line in that section wins, and a missing file, section or key yields an empty
 * string.
 */
using System;
using System.IO;

namespace PublicUser {
    /// <summary>
    /// INI配置文件读取
    /// </summary>
    public class IniFile {
        private readonly string mPath;//文件完整路径

        public IniFile(string path) {
            // 相对路径以程序所在目录为准
            mPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        /// <summary>
        /// 读取[section]中key的值，文件、节或键不存在时返回""
        /// </summary>
        public string ReadIni(string section, string key) {
            if (!File.Exists(mPath)) { return ""; }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(mPath)) {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) {
                    inSection = line.Substring(1, line.Length - 2).Trim() == section;
                    continue;
                }
                int eq = line.IndexOf('=');
                // The eq > 0 test skips lines without '=' and lines that start with it, so an
                // empty key never matches.
                if (inSection && eq > 0 && line.Substring(0, eq).Trim() == key) {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
