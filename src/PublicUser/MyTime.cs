/*
 * A Stopwatch starts at construction; IsTimeOut compares elapsed milliseconds with a limit, so a
 * limit of zero has always expired.
 */
using System;
using System.Diagnostics;

namespace PublicUser {
    /// <summary>
    /// 计时：从创建时开始
    /// </summary>
    public class MyTime {
        private readonly Stopwatch mWatch = Stopwatch.StartNew();

        /// <summary>
        /// 创建后已过ms毫秒返回true
        /// </summary>
        public bool IsTimeOut(UInt32 ms) {
            return mWatch.ElapsedMilliseconds >= ms;
        }
    }
}
