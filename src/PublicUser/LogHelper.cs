/*
 * Appends timestamped lines to a per-day file in the program's Log folder, named after the
 * calendar date.
 */
using System;
using System.IO;

namespace PublicUser {
    /// <summary>
    /// 日志：程序目录下Log文件夹中每天一个文件
    /// </summary>
    public static class LogHelper {
        private static readonly object mLock = new object();

        public static void WriteLog(string msg) {
            DateTime now = DateTime.Now;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // The lock serialises folder creation and appends across threads; the time is taken
            // before it, so a waiting writer keeps its call time.
            lock (mLock) {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, now.ToString("yyyy-MM-dd") + ".log"),
                    now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg + Environment.NewLine);
            }
        }
    }
}
