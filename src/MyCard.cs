/*
 * Wraps one motion control card driven through LTDMC calls. CardInit opens the board, builds an
 * axis object for each reported axis, loads each axis's settings from an INI file, and sizes the
 * IO bit arrays and six high-speed compare channels. It then starts two background loops that
 * refresh port bits, the bus error code and each axis's state for as long as mCardState stays
 * true. CardClose clears that flag and waits before closing the board, and CardReset relies on the
 * polling loop to refresh mBusError. HighCompare drives one compare port and scales positions into
 * card counts.
 */
using System;

namespace Card_DRARAVAN {
    /// <summary>
    /// Owns the card state that is shared between callers and the two polling tasks started by
    /// CardInit; those tasks read these fields without locking.
    /// </summary>
    public class MyCard {
        public const string mConfigName = "CardConfig.ini";
        //控制卡参数读写配置文件
        PublicUser.IniFile config = new PublicUser.IniFile(mConfigName);

        protected ushort mCardID = 0;//板卡ID
        public bool mCardState = false;//控制卡状态
        public ushort mBusError = 0;//总线是否正常，为0正常
        public uint mTotalAxisNo = 32;//轴总数

        /// <summary>
        /// Only the first mTotalAxisNo entries are created, by CardInit, whether or not the board
        /// opened.
        /// </summary>
        public MyAxis[] mAxis = new MyAxis[32];//32个轴
        public HighCompare[] mCompare = new HighCompare[6];//高速比较
        protected ushort mInPortNo = 1;//输入有几组端口
        protected ushort mOutPortNo = 1;//输出有几组端口

        protected uint[] InPutValue = new uint[10];//10组输入IO，一组32个
        protected uint[] OutPutValue = new uint[10];//10组输出IO，一组32个

        public ushort mTotalInNo = 8;//输入IO总个数
        public ushort mTotalOutNo = 8;//输出IO总个数
        /// <summary>
        /// Bit b of port p lives at index p * 32 + b; only the first mTotalInNo entries are
        /// created.
        /// </summary>
        public MyInBit[] InbitValue = new MyInBit[320];//10组输入IO，一组32个
        public MyOutBit[] OutbitValue = new MyOutBit[320];//10组输出IO，一组32个

        /// <summary>
        /// 读卡
        /// </summary>
        private UInt32 GetInput(ushort port) {
            UInt32 portValue = LTDMC.dmc_read_inport(mCardID, port);

            // The raw port word is stored bit-inverted, so each InbitValue entry reflects the
            // inverted bit rather than the raw one.
            InPutValue[port] = ~portValue;
            // bitCount is first the bit count up to the end of this port, then how many bits of
            // this port really exist. Example: with mTotalInNo 40, port 1 gives 64 > 40, so 40 -
            // 64 + 32 = 8 bits are read.
            ushort bitCount = (ushort)((port + 1) * 32);
            if (!(bitCount > mTotalInNo)) {
                bitCount = 32;
            } else {
                bitCount = (ushort)(mTotalInNo - bitCount + 32);
            }
            for (ushort i = 0; i < bitCount; i++) {
                InbitValue[i + port * 32].value = PublicUser.BitOperation.GetBitValue(InPutValue[port], i);
            }
            return InPutValue[port];
        }
        /// <summary>
        /// 读卡IO输出
        /// </summary>
        private UInt32 GetOutput(ushort port) {
            UInt32 portValue = LTDMC.dmc_read_outport(mCardID, port);

            OutPutValue[port] = ~portValue;
            // Same trimming as GetInput, using mTotalOutNo, so a partial last port touches no
            // uncreated OutbitValue entries.
            ushort bitCount = (ushort)((port + 1) * 32);
            if (!(bitCount > mTotalOutNo)) {
                bitCount = 32;
            } else {
                bitCount = (ushort)(mTotalOutNo - bitCount + 32);
            }
            for (ushort i = 0; i < bitCount; i++) {
                OutbitValue[i + port * 32].value = PublicUser.BitOperation.GetBitValue(OutPutValue[port], i);
            }
            return OutPutValue[port];
        }

        /// <summary>
        /// One pass of the 1 ms polling loop: every input port, every output port, then the bus
        /// error code.
        /// </summary>
        private void GetCardState() {
            for (ushort i = 0; i < mInPortNo; i++) {
                GetInput(i);
            }
            for (ushort i = 0; i < mOutPortNo; i++) {
                GetOutput(i);
            }
            mBusError = GetBusErrorCode();
        }

        private ushort GetBusErrorCode() {
            // The ref argument writes straight into mBusError, so the field and the return value
            // are the same.
            LTDMC.nmc_get_errcode(mCardID, 2, ref mBusError);
            return mBusError;
        }

        public void ClearBusErrorCode() {
            LTDMC.nmc_clear_errcode(mCardID, 2);
        }

        /// <summary>
        /// 控制卡初始化
        /// </summary>
        /// <param name="num">控制卡号</param>
        /// <returns>成功返回true，其它返回false</returns>
        public bool CardInit(ushort num = 0) {
            short res = LTDMC.dmc_board_init();
            // dmc_board_init's result must exceed the requested card number; for example, res 1
            // with num 0 succeeds, while res 0 means no card was found.
            if (res > num) {
                mCardID = num;
                // Set before ReadCardConfig so that ReadAxisConfig also pushes each axis's
                // settings to the hardware.
                mCardState = true;
                LTDMC.nmc_get_total_axes(mCardID, ref mTotalAxisNo);

                for (ushort i = 0; i < mTotalAxisNo; i++) {
                    mAxis[i] = new MyAxis(mCardID, i);
                    mAxis[i].mCardState = mCardState;
                }
                ReadCardConfig();//读取卡参数

                LTDMC.nmc_get_total_ionum(mCardID, ref mTotalInNo, ref mTotalOutNo);
                // The 8 added inputs and outputs are counted in the bit arrays and port counts.
                // For example, 32 reported inputs become 40, and DivRem gives 1 with remainder 8,
                // so mInPortNo becomes 2.
                mTotalInNo += 8;
                mTotalOutNo += 8;
                for (ushort i = 0; i < mTotalInNo; i++) {
                    InbitValue[i] = new MyInBit(mCardID, i);
                }
                for (ushort i = 0; i < mTotalOutNo; i++) {
                    OutbitValue[i] = new MyOutBit(mCardID, i);
                }
                int rem = 0;
                mInPortNo = (ushort)Math.DivRem(mTotalInNo, 32, out rem);
                if (rem != 0) { mInPortNo++; }
                mOutPortNo = (ushort)Math.DivRem(mTotalOutNo, 32, out rem);
                if (rem != 0) { mOutPortNo++; }
                for (int i = 0; i < mInPortNo; i++) {
                    InPutValue[i] = 0;//初始化
                }
                for (int i = 0; i < mOutPortNo; i++) {
                    OutPutValue[i] = 0;
                }
                // Channels 0 and 1 of the extra encoder are both set with the same mode arguments.
                SetEncoderMode(0);
                SetEncoderMode(1);
                for (ushort i = 0; i < 6; i++) {
                    mCompare[i] = new HighCompare(mCardID, i);
                    mCompare[i].mChannel = 0;
                    // Every compare channel takes its scale from axis 17; a card with fewer than
                    // 18 axes keeps the default scale of 1.
                    if (mTotalAxisNo > 17)
                        mCompare[i].mEncoderEquiv = mAxis[17].mPluseEquiv;
                }
                // Both loops exit only when mCardState turns false; CardClose does that and then
                // sleeps 1000 ms before closing the board.
                System.Threading.Tasks.Task.Run(() => {
                    PublicUser.LogHelper.WriteLog("开始读取卡状态");
                    while (mCardState) {
                        GetCardState();
                        System.Threading.Thread.Sleep(1);
                    }
                    PublicUser.LogHelper.WriteLog("停止读取卡状态");
                });
                System.Threading.Tasks.Task.Run(() => {
                    PublicUser.LogHelper.WriteLog("开始读取轴状态");
                    while (mCardState) {
                        for (int i = 0; i < mTotalAxisNo; i++) {
                            mAxis[i].GetAxisState();
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                    PublicUser.LogHelper.WriteLog("停止读取轴状态");
                });
                PublicUser.LogHelper.WriteLog("控制卡初始化成功：" + res.ToString());
                return true;
            } else {
                // Axis objects are still created and loaded from the INI file, but with mCardState
                // false nothing is written to the card.
                mCardState = false;
                for (ushort i = 0; i < mTotalAxisNo; i++) {
                    mAxis[i] = new MyAxis(mCardID, i);
                    mAxis[i].mCardState = mCardState;
                }
                ReadCardConfig();//读取卡参数

                if (res != 0) {
                    // A nonzero result that is not above num closes the board before the error is
                    // logged.
                    LTDMC.dmc_board_close(); PublicUser.LogHelper.WriteLog("有多张ID相同的控制卡：" + res.ToString());
                } else {
                    PublicUser.LogHelper.WriteLog("没有找到控制卡，或者控制卡异常：" + res.ToString());
                }
                return mCardState;
            }
        }

        public void CardClose() {
            mCardState = false;
            // Gives the polling loops, which sleep 1 ms and 100 ms per pass, time to see the
            // cleared flag before the board is closed.
            System.Threading.Thread.Sleep(1000);
            LTDMC.dmc_board_close();
        }

        /// <summary>
        /// 控制卡软件复位
        /// </summary>
        /// <returns>成功返回true，其它返回false</returns>
        public bool CardReset() {
            LTDMC.dmc_soft_reset(mCardID);
            PublicUser.MyTime time = new PublicUser.MyTime();
            GetBusErrorCode();
            // The loop does not re-read the code itself; it waits for the polling task to clear
            // mBusError, and it stops waiting once IsTimeOut(20000) reports true.
            while (mBusError != 0) {
                System.Threading.Thread.Sleep(1);
                if (time.IsTimeOut(20000)) { break; }
            }
            if (mBusError == 0) {
                // After a successful reset, each axis gets its configuration rewritten, its
                // encoder initialised and its enable set again.
                for (int i = 0; i < mTotalAxisNo; i++) {
                    mAxis[i].WriteAxisConfig();
                    mAxis[i].InitEncoder();
                    mAxis[i].SetAxisEnable();
                }
                PublicUser.LogHelper.WriteLog("卡复位完成");
                return true;
            } else {
                PublicUser.LogHelper.WriteLog("卡复位失败");
                return false;
            }
        }

        public void EStop() {
            LTDMC.dmc_emg_stop(mCardID);
        }

        public void SetEncoderMode(ushort ch = 0) {
            LTDMC.dmc_set_extra_encoder_mode(mCardID, ch, 1, 4);
        }

        public void ClearPosition(ushort ch = 0) {
            LTDMC.dmc_set_extra_encoder(mCardID, ch, 0);
        }
        #region 读取或写入轴参数到文件
        /// <summary>
        /// Loads every axis's settings in parallel and returns only after all of them have
        /// finished.
        /// </summary>
        public void ReadCardConfig() {
            //CancellationTockenSource的实例，可以用来取消线程执行的状态，创建线程执行退出条件
            System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
            //重载函数的类型转换，创建线程取消条件
            System.Threading.CancellationToken token = cts.Token;
            //用来储存需要线程启动的任务
            var tasklist = new System.Collections.Generic.List<System.Threading.Tasks.Task>();
            countNum = 0;
            while (countNum < mTotalAxisNo) {
                //启动轴参数读取线程
                tasklist.Add(System.Threading.Tasks.Task.Factory.StartNew((object countNum) => { ReadAxisConfig((ushort)countNum); }, countNum, token));
                countNum += 1;
            }
            //等待任务完成后再进行后续操作
            System.Threading.Tasks.Task.WaitAll(tasklist.ToArray());
            PublicUser.LogHelper.WriteLog("轴参数读取成功");
        }
        ushort countNum = 0;
        void ReadAxisConfig(ushort i) {
            // Keys live in section "axis" + i and also end in i. A missing or unparsable value
            // makes TryParse leave the field at 0.
            double.TryParse(config.ReadIni("axis" + i, "脉冲当量" + i), out mAxis[i].mPluseEquiv);

            double.TryParse(config.ReadIni("axis" + i, "回零高速" + i), out mAxis[i].mHomeCanshu.回零高速);
            double.TryParse(config.ReadIni("axis" + i, "回零低速" + i), out mAxis[i].mHomeCanshu.回零低速);
            double.TryParse(config.ReadIni("axis" + i, "回零加速时间" + i), out mAxis[i].mHomeCanshu.加速时间);
            double.TryParse(config.ReadIni("axis" + i, "回零减速时间" + i), out mAxis[i].mHomeCanshu.减速时间);
            ushort.TryParse(config.ReadIni("axis" + i, "回零模式" + i), out mAxis[i].mHomeCanshu.回零模式);

            double.TryParse(config.ReadIni("axis" + i, "定位速度系数" + i), out mAxis[i].mSpeedRate);
            double.TryParse(config.ReadIni("axis" + i, "定位启动速度" + i), out mAxis[i].mAxisCanshu.启动速度);
            double.TryParse(config.ReadIni("axis" + i, "定位最高速度" + i), out mAxis[i].mAxisCanshu.定位速度);
            double.TryParse(config.ReadIni("axis" + i, "定位停止速度" + i), out mAxis[i].mAxisCanshu.停止速度);
            double.TryParse(config.ReadIni("axis" + i, "定位加速时间" + i), out mAxis[i].mAxisCanshu.加速时间);
            double.TryParse(config.ReadIni("axis" + i, "定位减速时间" + i), out mAxis[i].mAxisCanshu.减速时间);
            double.TryParse(config.ReadIni("axis" + i, "定位S段时间" + i), out mAxis[i].mAxisCanshu.S段时间);
            double.TryParse(config.ReadIni("axis" + i, "定位异常停止时间" + i), out mAxis[i].mAxisCanshu.异常停止时间);
            double.TryParse(config.ReadIni("axis" + i, "正极限位置" + i), out mAxis[i].mPosLimit);
            double.TryParse(config.ReadIni("axis" + i, "负极限位置" + i), out mAxis[i].mNegLimit);
            ushort.TryParse(config.ReadIni("axis" + i, "急停端口" + i), out mAxis[i].mEstopPort);
            ushort.TryParse(config.ReadIni("axis" + i, "轴当前状态" + i), out mAxis[i].PosState);
            double.TryParse(config.ReadIni("axis" + i, "回零超时时间" + i), out mAxis[i].mHomeTimeOut);
            double.TryParse(config.ReadIni("axis" + i, "定位超时时间" + i), out mAxis[i].mMoveTimeOut);
            // Reads 100 stored positions per axis under the keys "定位位置" + i + "_" + j.
            for (int j = 0; j < 100; j++) {
                double.TryParse(config.ReadIni("axis" + i, "定位位置" + i + "_" + j), out mAxis[i].mRunPosition[j]);
            }
            // Settings reach the card only when it is online; otherwise they stay in the axis
            // object.
            if (mCardState) {
                mAxis[i].WriteAxisConfig();
            }
        }
        #endregion
    }

    /// <summary>
    /// Controls one high-speed compare port. Its trigger positions are given in user units and
    /// converted to counts with mEncoderEquiv.
    /// </summary>
    public class HighCompare {
        protected ushort mCardID = 0;//板卡ID
        protected ushort mPort = 0;
        public ushort mChannel = 0;//使用编码器，触发后比较点自动被清除
        public double mEncoderEquiv = 1;
        public HighCompare(ushort card, ushort port) {
            // Port numbers above 5 are clamped, so HighCompare(card, 7) drives port 5.
            if (port > 5) port = 5;
            mPort = port;
            mCardID = card;
        }
        /// <summary>
        /// 启动触发
        /// </summary>
        /// <param name="us">保证输出脉冲宽度：微秒</param>
        public void StartHighCompare(Int32 us) {
            LTDMC.dmc_hcmp_set_mode(mCardID, mPort, 4);//设置高速比较触发模式为位置比较，状态寄存器2启动
            LTDMC.dmc_hcmp_set_config(mCardID, mPort, mChannel, 1, 0, us);//设置高速比较触发输出参数，通道0，外部脉冲启动ch为0，反向输出脉冲1：保证输出脉冲宽度：微秒
            // The point FIFO is emptied as the last step, so AddHighCompare must be called after
            // StartHighCompare.
            LTDMC.dmc_hcmp_clear_points(mCardID, mPort);//清除比较点
        }
        /// <summary>
        /// 禁止触发
        /// </summary>
        public void StopHighCompare() {
            LTDMC.dmc_hcmp_set_mode(mCardID, mPort, 0);//设置高速比较触发模式为禁止，状态寄存器2启动
            LTDMC.dmc_hcmp_clear_points(mCardID, mPort);//清除比较点
        }
        /// <summary>
        /// 添加比较点
        /// </summary>
        /// <param name="pos">触发位置</param>
        public void AddHighCompare(double pos) {
            // The position is scaled and truncated toward zero. For example, pos 10.5 with
            // mEncoderEquiv 1000 adds point 10500.
            LTDMC.dmc_hcmp_add_point(mCardID, mPort, (Int32)(pos * mEncoderEquiv));//添加比较点到高速比较FIFO中。mEncoderEquiv为编码器通道0
        }
        public void ClearHighPoint() {
            LTDMC.dmc_hcmp_clear_points(mCardID, mPort);
        }
    }
}
