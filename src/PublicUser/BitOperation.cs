/*
 * Bit helpers: GetBitValue tests one bit of a 32-bit word. WaitSignalOn polls a flag set by
 * another thread until the flag is true or a MyTime timeout expires.
 */
using System;
using System.Threading;

namespace PublicUser {
    /// <summary>
    /// 位操作
    /// </summary>
    public static class BitOperation {
        /// <summary>
        /// 读取value的第bit位
        /// </summary>
        public static bool GetBitValue(UInt32 value, int bit) {
            return ((value >> bit) & 1) == 1;
        }

        /// <summary>
        /// 等待信号为true，超过sec秒返回false；signal由其它线程写入
        /// </summary>
        public static bool WaitSignalOn(ref bool signal, double sec) {
            MyTime time = new MyTime();
            while (!Volatile.Read(ref signal)) {
                // Seconds become whole milliseconds, e.g. 0.25 gives 250; Volatile.Read lets each
                // pass see the other thread's write.
                if (time.IsTimeOut((UInt32)(sec * 1000))) { return false; }
                Thread.Sleep(1);
            }
            return true;
        }
    }
}
