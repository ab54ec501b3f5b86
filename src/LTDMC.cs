/*
 * Declares the motion card's native entry points in LTDMC and builds on them a per-axis controller
 * (MyAxis), single I/O bit wrappers (MyInBit, MyOutBit), and parameter structs and enums whose
 * declaration order gives the numeric codes cast to UInt16 for the card. A MyAxis is configured
 * (WriteAxisConfig or the Set methods), enabled, then given a command (PMove through
 * RelMove/AbsMove, VMove, StartHome, TMove); each of these commands does nothing if IsRunning
 * reports motion. The Check methods then block, polling the card until the axis stops, verify the
 * result and record progress in PosState. GetAxisState is meant to be polled: it refreshes the
 * cached positions, speed, error code and signals, and turns PosState 1000 into 1001 once motion
 * ends. PMove's relative limit check reads the EncoderPosition cached by that polling, so the two
 * share state.
 */
using System;
using System.Runtime.InteropServices;

namespace Card_DRARAVAN
{
    public partial class LTDMC
    {
        //控制卡驱动LTDMC的函数声明
        [DllImport("LTDMC")] public static extern short dmc_board_init();
        /// <summary>
        /// Each declaration binds to the export of the same name in the native LTDMC library; card,
        /// axis, port and bit numbers go in as unsigned 16-bit values, ref parameters receive
        /// values written by the native call, and most calls return a short status that the
        /// wrappers below discard.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_board_close();
        [DllImport("LTDMC")] public static extern short dmc_soft_reset(UInt16 card);
        [DllImport("LTDMC")] public static extern short dmc_emg_stop(UInt16 card);
        /// <summary>
        /// Returns the port's bits packed into a UInt32 instead of a status code, as does
        /// dmc_read_outport below.
        /// </summary>
        [DllImport("LTDMC")] public static extern UInt32 dmc_read_inport(UInt16 card, UInt16 port);
        [DllImport("LTDMC")] public static extern UInt32 dmc_read_outport(UInt16 card, UInt16 port);
        [DllImport("LTDMC")] public static extern short dmc_write_outbit(UInt16 card, UInt16 bit, UInt16 level);
        /// <summary>
        /// MyOutBit passes the time in seconds: clamped to 0.001..1.0 by PlsBit and PlfBit, and
        /// only kept non-negative by ReverseBit.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_reverse_outbit(UInt16 card, UInt16 bit, double time);
        [DllImport("LTDMC")] public static extern short dmc_set_extra_encoder_mode(UInt16 card, UInt16 channel, UInt16 mode, UInt16 multiple);
        [DllImport("LTDMC")] public static extern short dmc_set_extra_encoder(UInt16 card, UInt16 channel, Int32 count);
        [DllImport("LTDMC")] public static extern short nmc_get_total_axes(UInt16 card, ref UInt32 axes);
        [DllImport("LTDMC")] public static extern short nmc_get_total_ionum(UInt16 card, ref UInt16 inputs, ref UInt16 outputs);
        [DllImport("LTDMC")] public static extern short nmc_get_errcode(UInt16 card, UInt16 channel, ref UInt16 error);
        [DllImport("LTDMC")] public static extern short nmc_clear_errcode(UInt16 card, UInt16 channel);
        [DllImport("LTDMC")] public static extern short nmc_get_axis_errcode(UInt16 card, UInt16 axis, ref UInt16 error);
        [DllImport("LTDMC")] public static extern short nmc_clear_axis_errcode(UInt16 card, UInt16 axis);
        /// <summary>
        /// Writes the raw state code that MyAxis casts straight to AxisStateMachine, where 4 is the
        /// enabled state.
        /// </summary>
        [DllImport("LTDMC")] public static extern short nmc_get_axis_state_machine(UInt16 card, UInt16 axis, ref UInt16 state);
        [DllImport("LTDMC")] public static extern short nmc_set_axis_enable(UInt16 card, UInt16 axis);
        [DllImport("LTDMC")] public static extern short nmc_set_axis_disable(UInt16 card, UInt16 axis);
        [DllImport("LTDMC")] public static extern short nmc_set_offset_pos(UInt16 card, UInt16 axis, double offset);
        /// <summary>
        /// MyAxis.StartHome fills these from HomeCanshu in this order, with the low speed before
        /// the high speed.
        /// </summary>
        [DllImport("LTDMC")] public static extern short nmc_set_home_profile(UInt16 card, UInt16 axis, UInt16 mode, double lowSpeed, double highSpeed, double accTime, double decTime, double offset);
        [DllImport("LTDMC")] public static extern short nmc_home_move(UInt16 card, UInt16 axis);
        /// <summary>
        /// MyAxis.TMove passes limitOn 0, limitSpeed 0 and the AxisPosMode value as mode.
        /// </summary>
        [DllImport("LTDMC")] public static extern short nmc_torque_move(UInt16 card, UInt16 axis, Int32 torque, UInt16 limitOn, double limitSpeed, UInt16 mode);
        [DllImport("LTDMC")] public static extern short nmc_change_torque(UInt16 card, UInt16 axis, Int32 torque);
        [DllImport("LTDMC")] public static extern short dmc_set_equiv(UInt16 card, UInt16 axis, double equiv);
        [DllImport("LTDMC")] public static extern short dmc_set_s_profile(UInt16 card, UInt16 axis, UInt16 mode, double sTime);
        [DllImport("LTDMC")] public static extern short dmc_set_dec_stop_time(UInt16 card, UInt16 axis, double time);
        [DllImport("LTDMC")] public static extern short dmc_set_emg_mode(UInt16 card, UInt16 axis, UInt16 enable, UInt16 logic);
        [DllImport("LTDMC")] public static extern short dmc_set_axis_io_map(UInt16 card, UInt16 axis, UInt16 signal, UInt16 ioType, UInt16 ioIndex, double filter);
        /// <summary>
        /// negLimit and posLimit are pulse counts; MyAxis computes them by multiplying its
        /// millimetre limits by mPluseEquiv and truncating to int.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_set_softlimit(UInt16 card, UInt16 axis, UInt16 enable, UInt16 source, UInt16 action, Int32 negLimit, Int32 posLimit);
        /// <summary>
        /// MyAxis writes this profile before every jog, positioning move and target change, so the
        /// profile active on the card is whatever the most recent command set.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_set_profile_unit(UInt16 card, UInt16 axis, double startSpeed, double maxSpeed, double accTime, double decTime, double stopSpeed);
        [DllImport("LTDMC")] public static extern short dmc_set_position_unit(UInt16 card, UInt16 axis, double position);
        [DllImport("LTDMC")] public static extern short dmc_get_position_unit(UInt16 card, UInt16 axis, ref double position);
        [DllImport("LTDMC")] public static extern short dmc_set_encoder_unit(UInt16 card, UInt16 axis, double position);
        [DllImport("LTDMC")] public static extern short dmc_get_encoder_unit(UInt16 card, UInt16 axis, ref double position);
        [DllImport("LTDMC")] public static extern short dmc_read_current_speed_unit(UInt16 card, UInt16 axis, ref double speed);
        /// <summary>
        /// Returns a bit mask rather than a status; GetAxisState reads bits 0 to 4, 6 and 7 of it.
        /// </summary>
        [DllImport("LTDMC")] public static extern UInt32 dmc_axis_io_status(UInt16 card, UInt16 axis);
        /// <summary>
        /// MyAxis.IsRunning treats a return of 0 as still moving and any other value as stopped.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_check_done(UInt16 card, UInt16 axis);
        /// <summary>
        /// mode receives AxisPosMode cast to UInt16: 0 for 相对位置, 1 for 绝对位置.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_pmove_unit(UInt16 card, UInt16 axis, double dist, UInt16 mode);
        /// <summary>
        /// dir receives DirControl cast to UInt16: 0 for 反向, 1 for 正向.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_vmove(UInt16 card, UInt16 axis, UInt16 dir);
        /// <summary>
        /// mode receives StopMode cast to UInt16: 0 for 减速停止, 1 for 立即停.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_stop(UInt16 card, UInt16 axis, UInt16 mode);
        [DllImport("LTDMC")] public static extern short dmc_change_speed_unit(UInt16 card, UInt16 axis, double speed, double time);
        [DllImport("LTDMC")] public static extern short dmc_update_target_position_unit(UInt16 card, UInt16 axis, double position);
        /// <summary>
        /// CheckHomeDone polls this and treats only a result of 1 as a successful home.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_get_home_result(UInt16 card, UInt16 axis, ref UInt16 result);
        /// <summary>
        /// CheckMoveDone sets factor and pulses from mWuchaXishu and mWuchaPluse, then polls
        /// dmc_check_success_encoder until it returns 1.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_set_factor_error(UInt16 card, UInt16 axis, double factor, Int32 pulses);
        [DllImport("LTDMC")] public static extern short dmc_check_success_encoder(UInt16 card, UInt16 axis);
        [DllImport("LTDMC")] public static extern short dmc_compare_set_config(UInt16 card, UInt16 axis, UInt16 enable, UInt16 source);
        [DllImport("LTDMC")] public static extern short dmc_compare_clear_points(UInt16 card, UInt16 axis);
        /// <summary>
        /// position is in pulses; the MyAxis Add*Point methods pass dir 1 or 0 and fill either
        /// cycle or level, leaving the other at 0.
        /// </summary>
        [DllImport("LTDMC")] public static extern short dmc_compare_add_point_cycle(UInt16 card, UInt16 axis, Int32 position, UInt16 dir, UInt16 bit, UInt32 cycle, UInt16 level);
        [DllImport("LTDMC")] public static extern short dmc_hcmp_set_mode(UInt16 card, UInt16 unit, UInt16 mode);
        [DllImport("LTDMC")] public static extern short dmc_hcmp_set_config(UInt16 card, UInt16 unit, UInt16 channel, UInt16 source, UInt16 logic, Int32 time);
        [DllImport("LTDMC")] public static extern short dmc_hcmp_add_point(UInt16 card, UInt16 unit, Int32 position);
        [DllImport("LTDMC")] public static extern short dmc_hcmp_clear_points(UInt16 card, UInt16 unit);
    }

    /// <summary>
    /// Holds one card and axis pair for its lifetime and mirrors the axis in public fields.
    /// PosState codes set here: 2 when a move or home starts, 1000 for a running jog, relative or
    /// torque move, 1001 after such a move ends or after AxisStop, 1002 after a target change, 3
    /// after a verified home, 1 after a failed check, and the position index after a verified
    /// positioning move.
    /// </summary>
    public class MyAxis
    {
        /// <summary>
        /// 创建轴对象
        /// </summary>
        /// <param name="card">卡号</param>
        /// <param name="axis">轴号</param>
        public MyAxis(ushort card, ushort axis)
        {
            mAxisNo = axis;
            mCardID = card;
            // Runs after the card and axis numbers are assigned, because InitEncoder sends both to
            // the card.
            InitEncoder();
        }

        /// <summary>
        /// 脉冲当量，单位：mm
        /// </summary>
        public double mPluseEquiv = 0;

        /// <summary>
        /// 软件正限位，单位：mm
        /// </summary>
        public double mPosLimit = 0;

        /// <summary>
        /// 软件负限位，单位：mm
        /// </summary>
        public double mNegLimit = 0;

        /// <summary>
        /// 急停口值
        /// </summary>
        public UInt16 mEstopPort = 0;

        /// <summary>
        /// 卡号
        /// </summary>
        private UInt16 mCardID = 0;

        /// <summary>
        /// 定位速度最大值
        /// </summary>
        private const UInt16 mPosMaxSpeed = 2000;

        /// <summary>
        /// 点动速度最大值
        /// </summary>
        private const UInt16 mJogMaxSpeed = 100;

        /// <summary>
        /// 回零速度最大值
        /// </summary>
        private const UInt16 mHomeMaxSpeed = 50;

        public bool mCardState = false;


        /// <summary>
        /// 轴号
        /// </summary>
        public readonly ushort mAxisNo = 0;

        /// <summary>
        /// 运动状态
        /// </summary>
        public bool Running = false;

        /// <summary>
        /// 使能状态
        /// </summary>
        public bool AxisIsEnable = false;

        /// <summary>
        /// 实时脉冲位置
        /// </summary>
        public double PlusePosition = 0;

        /// <summary>
        /// 编码器实际位置
        /// </summary>
        public double EncoderPosition = 0;

        /// <summary>
        /// 实时反馈速度
        /// </summary>
        public double CurrentSpeed = 0;

        /// <summary>
        /// 轴状态机
        /// </summary>
        public AxisStateMachine StateMachine = AxisStateMachine.未启动状态;
               
        /// <summary>
        /// 轴报警
        /// </summary>
        public ushort AxisErrorCode = 0;

        /// <summary>
        /// 轴信号报警
        /// </summary>
        public bool SignalAlarm = false;

        /// <summary>
        /// 轴正限位
        /// </summary>
        public bool SignalPlimit = false;

        /// <summary>
        /// 轴负限位
        /// </summary>
        public bool SignalNlimit = false;

        /// <summary>
        /// 轴急停信号
        /// </summary>
        public bool SignalEmg = false;

        /// <summary>
        /// 轴原点信号
        /// </summary>
        public bool SignalOrg = false;

        /// <summary>
        /// 轴正软限位
        /// </summary>
        public bool SignalSpLimit = false;

        /// <summary>
        /// 轴负软限位
        /// </summary>
        public bool SignalSnLimti = false;                                  

        /// <summary>
        /// 位置状态记录
        /// </summary>
        public UInt16 PosState = 0;

        /// <summary>
        /// 定位位置数组
        /// </summary>
        public double[] mRunPosition = new double[100];

        /// <summary>
        /// 轴参数
        /// </summary>
        public AxisCanshu mAxisCanshu = new AxisCanshu();

        /// <summary>
        /// 轴回零参数
        /// </summary>
        public HomeCanshu mHomeCanshu = new HomeCanshu();

        /// <summary>
        /// 点动速度
        /// </summary>
        public double mJogSpeed = 5;

        /// <summary>
        /// 运行速度倍率
        /// </summary>
        public double mSpeedRate = 1;             

        /// <summary>
        /// 位置偏差脉冲
        /// </summary>
        public int mWuchaPluse = 10;

        /// <summary>
        /// 位置偏差系数
        /// </summary>
        public double mWuchaXishu = 1;

        /// <summary>
        /// 回零超时时间
        /// </summary>
        public double mHomeTimeOut = 60;

        /// <summary>
        /// 运动超时时间
        /// </summary>
        public double mMoveTimeOut = 20;

        /// <summary>
        /// 清除位置
        /// </summary>
        public void ClearPosition()
        {
            // Both encoder and command position are zeroed together, so PlusePosition and
            // EncoderPosition read from the same origin afterwards.
            LTDMC.dmc_set_encoder_unit(mCardID, mAxisNo, 0);
            LTDMC.dmc_set_position_unit(mCardID, mAxisNo, 0);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitEncoder()
        {
            // Sends an offset position of 0 for this axis; the constructor calls this on every new
            // MyAxis.
            LTDMC.nmc_set_offset_pos(mCardID, mAxisNo, 0);
        }

        /// <summary>
        /// 获取轴状态机
        /// </summary>
        /// <returns></returns>
        private AxisStateMachine GetAxisStateMachine()
        {
            UInt16 state = 0;
            LTDMC.nmc_get_axis_state_machine(mCardID, mAxisNo, ref state);
            // The raw code is cast without a range check, so a value above 7 yields an
            // AxisStateMachine with no named member.
            return (AxisStateMachine)state;
        }

        /// <summary>
        /// 初始化轴
        /// </summary>
        public void WriteAxisConfig()
        {
            //1)设定当量 
            LTDMC.dmc_set_equiv(mCardID, mAxisNo, this.mPluseEquiv);

            //2)S曲线的曲线段的时间(修改参数可改变脉冲输出的形态) 毫秒
            LTDMC.dmc_set_s_profile(mCardID, mAxisNo, 0, this.mAxisCanshu.S段时间);

            //3)设置异常停止时间 毫秒
            LTDMC.dmc_set_dec_stop_time(mCardID, mAxisNo, this.mAxisCanshu.异常停止时间);

            //4)设定急停减速时间
            LTDMC.dmc_set_emg_mode(mCardID, mAxisNo, 1, 1);

            //5)设定急停口
            LTDMC.dmc_set_axis_io_map(mCardID, mAxisNo, 3, 6, this.mEstopPort, 0);

            //6)设定软限位
            LTDMC.dmc_set_softlimit(mCardID, mAxisNo, 1, 0, 0, (int)(mNegLimit * mPluseEquiv), (int)(mPosLimit * mPluseEquiv));
        }

        /// <summary>
        /// 脉冲当量
        /// </summary>
        /// <param name="equiv"></param>
        public void SetPluseEquiv(double equiv)
        {
            // The field is stored as well as sent because soft-limit and compare-point conversions
            // multiply millimetres by it; limits already on the card are recomputed only when
            // SetSoftLimit or WriteAxisConfig runs again.
            mPluseEquiv = equiv;
            LTDMC.dmc_set_equiv(mCardID, mAxisNo, this.mPluseEquiv);
        }

        /// <summary>
        /// 软限位
        /// </summary>
        /// <param name="nl"></param>
        /// <param name="pl"></param>
        public void SetSoftLimit(double nl,double pl)
        {
            // The stored limits also drive the software pre-checks in PMove and ChangePosition,
            // which are skipped while mPosLimit is not greater than mNegLimit, as with the
            // defaults of 0 and 0.
            mNegLimit = nl;
            mPosLimit = pl;
            // The limits in mm are turned into pulses by multiplying by mPluseEquiv and truncating.
            // Example: -10.7 times 100 gives -1070. The argument 1 enables the soft limit.
            LTDMC.dmc_set_softlimit(mCardID, mAxisNo, 1, 0, 0, (int)(mNegLimit * mPluseEquiv), (int)(mPosLimit * mPluseEquiv));
        }

        /// <summary>
        /// 设置急停口
        /// </summary>
        /// <param name="port"></param>
        public void SetEStopPort(ushort port)
        {
            // The port is kept so WriteAxisConfig can resend the same mapping; emergency mode is
            // enabled before the input is mapped, using the same fixed arguments as
            // WriteAxisConfig.
            mEstopPort = port;       
            LTDMC.dmc_set_emg_mode(mCardID, mAxisNo, 1, 1);
            LTDMC.dmc_set_axis_io_map(mCardID, mAxisNo, 3, 6, mEstopPort, 0);

        }                

        /// <summary>
        /// 读取轴状态
        /// </summary>
        /// <returns></returns>
        public void GetAxisState()
        {
            // 如果运动停止 并且位置状态为高速运动指令
            if (!IsRunning() && PosState == 1000)
                PosState = 1001;       
            // The check above calls IsRunning, so Running is refreshed on every poll; the ref
            // reads then overwrite the cached command position, encoder position, speed and error
            // code with the card's current values.
            LTDMC.dmc_get_position_unit(mCardID, mAxisNo, ref PlusePosition);
            LTDMC.dmc_get_encoder_unit(mCardID, mAxisNo, ref EncoderPosition);
            LTDMC.dmc_read_current_speed_unit(mCardID, mAxisNo, ref CurrentSpeed);
            LTDMC.nmc_get_axis_errcode(mCardID, mAxisNo, ref AxisErrorCode);

            // Also refreshes StateMachine; AxisIsEnable is true only in 操作使能状态 (4).
            AxisIsEnable = IsStateEnable();

            // Bit 0 feeds SignalAlarm, 1 and 2 the limit flags, 3 SignalEmg, 4 SignalOrg, and 6
            // and 7 the soft-limit flags; bit 5 is not read.
            UInt32 signal = LTDMC.dmc_axis_io_status(mCardID, mAxisNo);
            SignalAlarm = PublicUser.BitOperation.GetBitValue(signal, 0);
            SignalPlimit = PublicUser.BitOperation.GetBitValue(signal, 1);
            SignalNlimit = PublicUser.BitOperation.GetBitValue(signal, 2);
            SignalEmg = PublicUser.BitOperation.GetBitValue(signal, 3);
            SignalOrg = PublicUser.BitOperation.GetBitValue(signal, 4);
            SignalSpLimit = PublicUser.BitOperation.GetBitValue(signal, 6);
            SignalSnLimti = PublicUser.BitOperation.GetBitValue(signal, 7);
        }

        /// <summary>
        /// 等待轴停止
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        private bool WaitAxisStop(double sec = 10)
        {
            // Converts the timeout from seconds to milliseconds for MyTime.IsTimeOut; the default
            // 10 s gives 10000.
            double ms = sec * 1000;
            PublicUser.MyTime now = new PublicUser.MyTime();
            // Polls the card with no sleep between checks, so the calling thread stays busy until
            // the axis stops or the time runs out.
            while(IsRunning())
            {
                if (now.IsTimeOut((UInt32)ms))
                    break;
            }
            // Running was set by the last IsRunning call, so leaving the loop by timeout while
            // still moving returns false.
            return Running == false;
        }

        /// <summary>
        /// 判断轴是否在运行
        /// </summary>
        /// <returns></returns>
        private bool IsRunning()
        {
            short value = LTDMC.dmc_check_done(mCardID, mAxisNo);
            // The result is cached in Running, which WaitAxisStop reads after its loop.
            Running = (value == 0);
            return Running;
        }

        /// <summary>
        /// 判断轴是否使能
        /// </summary>
        /// <returns></returns>
        private bool IsStateEnable()
        {
            StateMachine = GetAxisStateMachine();
            return StateMachine == AxisStateMachine.操作使能状态;           
        }

        /// <summary>
        /// 开始定位
        /// </summary>
        /// <param name="dist">运动距离，绝对或相对</param>
        /// <param name="mode">绝对/相对位置模式</param>
        private void PMove(double dist, AxisPosMode mode)
        {
            // While the axis is moving the call does nothing, reports nothing and leaves PosState
            // unchanged.
            if(!IsRunning())
            {
                // 设置状态 - 定位状态
                PosState = 2;
                // A relative move replaces the 2 just set with 1000 so GetAxisState marks 1001
                // once it stops; it runs at mJogSpeed, not 定位速度, and mSpeedRate is not applied.
                if(mode == AxisPosMode.相对位置)
                {
                    PosState = 1000;
                    // Jog, start and stop speed are clamped to 0.1..mJogMaxSpeed (100) and written
                    // back, so the correction persists; for example mJogSpeed 150 becomes 100.
                    if (mJogSpeed < 0.1) mJogSpeed = 0.1;
                    if (mJogSpeed > mJogMaxSpeed)
                        mJogSpeed = mJogMaxSpeed;
                    if (mAxisCanshu.启动速度 < 0.1) mAxisCanshu.启动速度 = 0.1;
                    if (mAxisCanshu.启动速度 > mJogMaxSpeed)
                        mAxisCanshu.启动速度 = mJogMaxSpeed;
                    if (mAxisCanshu.停止速度 < 0.1) mAxisCanshu.停止速度 = 0.1;
                    if (mAxisCanshu.停止速度 > mJogMaxSpeed)
                        mAxisCanshu.停止速度 = mJogMaxSpeed;
                    // 设置点动速度
                    LTDMC.dmc_set_profile_unit(mCardID, mAxisNo, mAxisCanshu.启动速度, mJogSpeed,
                                               mAxisCanshu.加速时间, mAxisCanshu.减速时间, mAxisCanshu.停止速度);

                    // The target is checked with the EncoderPosition cached by the last
                    // GetAxisState, not a fresh read; with limits -10 and 100, EncoderPosition 95
                    // and dist 8, the target 103 is refused without a log, after the profile was
                    // already written.
                    if(mPosLimit > mNegLimit)
                    {
                        if (dist + EncoderPosition > mPosLimit || dist + EncoderPosition < mNegLimit)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // Positioning speed is clamped to 0.1..mPosMaxSpeed (2000) while start and
                    // stop speed keep the ceiling of 100; mSpeedRate then scales the clamped
                    // value, so 2000 with a rate of 1.5 sends 3000.
                    if (mAxisCanshu.定位速度 < 0.1) mAxisCanshu.定位速度 = 0.1;
                    if (mAxisCanshu.定位速度 > mPosMaxSpeed)
                        mAxisCanshu.定位速度 = mPosMaxSpeed;
                    if (mAxisCanshu.启动速度 < 0.1) mAxisCanshu.启动速度 = 0.1;
                    if (mAxisCanshu.启动速度 > mJogMaxSpeed)
                        mAxisCanshu.启动速度 = mJogMaxSpeed;
                    if (mAxisCanshu.停止速度 < 0.1) mAxisCanshu.停止速度 = 0.1;
                    if (mAxisCanshu.停止速度 > mJogMaxSpeed)
                        mAxisCanshu.停止速度 = mJogMaxSpeed;
                    LTDMC.dmc_set_profile_unit(mCardID, mAxisNo, mAxisCanshu.启动速度,
                        mAxisCanshu.定位速度 * mSpeedRate, mAxisCanshu.加速时间, mAxisCanshu.减速时间, mAxisCanshu.停止速度);

                    if (mPosLimit > mNegLimit)
                    {
                        // For absolute moves dist is the target itself; an out-of-range target is
                        // logged and skipped, leaving PosState at 2.
                        if (dist > mPosLimit || dist < mNegLimit)
                        {
                            PublicUser.LogHelper.WriteLog("设定位置超限");
                            return;
                        }
                    }
                }

                // Reached only when the limit check passed or limits are disabled by mPosLimit not
                // exceeding mNegLimit.
                LTDMC.dmc_pmove_unit(mCardID, mAxisNo, dist, (UInt16)mode);
            }
        }

        /// <summary>
        /// 清除报警
        /// </summary>
        /// <returns></returns>
        public void ClearAxisError()
        {
            // The card's error is cleared, but AxisErrorCode keeps its old value until the next
            // GetAxisState.
            LTDMC.nmc_clear_axis_errcode(mCardID, mAxisNo);           
        }

        /// <summary>
        /// 启动电机
        /// </summary>
        /// <returns>上使能成功返回true; 反之返回false</returns>
        public bool SetAxisEnable()
        {
            //1)启动电机 
            LTDMC.nmc_set_axis_enable(mCardID, mAxisNo);
            // Gives the drive 10 ms to change state before reading the state machine; if it is not
            // yet in 操作使能状态 the method returns false even if enabling completes later.
            System.Threading.Thread.Sleep(10);
            return IsStateEnable();
        }

        /// <summary>
        /// 停止电机
        /// </summary>
        /// <returns>下使能成功返回true; 反之返回false</returns>
        public bool ResetAxisEnable()
        {
            // Unlike SetAxisEnable, success here is just a native return of 0, with no
            // state-machine check.
            short rtn = LTDMC.nmc_set_axis_disable(mCardID, mAxisNo);
            return rtn == 0;
        }

        /// <summary>
        /// 开始回零
        /// </summary>
        public void StartHome()
        {
            //  如果轴没有运动
            if (!IsRunning())
            {
                // 设置状态 - 回零中
                PosState = 2;
                // Both home speeds are clamped to 0.1..mHomeMaxSpeed (50) and written back into
                // mHomeCanshu.
                if (mHomeCanshu.回零高速 < 0.1) mHomeCanshu.回零高速 = 0.1;
                if (mHomeCanshu.回零高速 > mHomeMaxSpeed)
                    mHomeCanshu.回零高速 = mHomeMaxSpeed;
                if (mHomeCanshu.回零低速 < 0.1) mHomeCanshu.回零低速 = 0.1;
                if (mHomeCanshu.回零低速 > mHomeMaxSpeed)
                    mHomeCanshu.回零低速 = mHomeMaxSpeed;
                LTDMC.nmc_set_home_profile(mCardID, mAxisNo, mHomeCanshu.回零模式, mHomeCanshu.回零低速,
                    mHomeCanshu.回零高速, mHomeCanshu.加速时间, mHomeCanshu.减速时间, mHomeCanshu.回零偏差);
            
                // Only starts homing; CheckHomeDone, or HomeMove with check, does the waiting.
                LTDMC.nmc_home_move(mCardID, mAxisNo);
            }
        }

        /// <summary>
        /// 检查回零是否成功
        /// </summary>
        public bool CheckHomeDone()
        {
            // Waits up to mHomeTimeOut seconds, 60 by default, for the axis to stop.
            if (WaitAxisStop(mHomeTimeOut))
            {
                // 检查回零结果
                UInt16 value = 0;
                PublicUser.MyTime starttime = new PublicUser.MyTime();
                // Polls every 10 ms for up to 3000 ms; a result other than 1 at the end counts as
                // failure.
                while (value != 1)
                {
                    LTDMC.dmc_get_home_result(mCardID, mAxisNo, ref value);
                    System.Threading.Thread.Sleep(10);
                    if (starttime.IsTimeOut(3000))
                        break;
                }

                if (value == 1)
                {
                    PosState = 3;
                    return true;
                 }
            }
            // On a stop timeout or failed result the axis is stopped with deceleration, and
            // PosState ends at 1 because it is written after AxisStop sets 1001.
            AxisStop();
            PosState = 1;
            return false;
        }

        /// <summary>
        /// 电机回零
        /// </summary>
        public bool HomeMove(bool check = true)
        {
            // With check false the homing is only started and false is returned, so false does not
            // mean failure in that case.
            StartHome();
            if(check)
            {
                return CheckHomeDone();
            }
            return false;
        }


        /// <summary>
        /// 电机运动到某个点位
        /// </summary>
        /// <param name="pos">位置</param>
        public bool PosMove(UInt16 pos,bool check = true)
        {
            // mRunPosition holds 100 entries, so indexes from 100 up are refused; the stored value
            // is used as an absolute target.
            if (pos >= 100)
                return false;
            AbsMove(mRunPosition[pos]);
            if (check)
            {
                return CheckPosDone(pos);
            }
            return false;
        }

        /// <summary>
        /// 动态改变位置
        /// </summary>
        /// <param name="pos">位置</param>
        public bool CposMove(UInt16 pos, bool check = true)
        {
            if (pos >= 100)
                return false;
            // CheckPosDone is called with start 0 here, so the stored value is compared as an
            // absolute position.
            ChangePosition(mRunPosition[pos]);
            if (check)
            {
                return CheckPosDone(pos);
            }
            return false;
        }

        /// <summary>
        /// 检查移动是否成功
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="start">相对运动的起始位置</param>
        public bool CheckPosDone(UInt16 pos, double start = 0)
        {
            // A stop timeout or failed encoder check sets PosState to 1, while a position outside
            // tolerance returns false and leaves PosState unchanged.
            if (CheckMoveDone())
            {
                // 细节坐标
                LTDMC.dmc_get_position_unit(mCardID, mAxisNo, ref PlusePosition);
                // 判断细节坐标
                if (Math.Abs(PlusePosition - start - mRunPosition[pos]) * mPluseEquiv <= mWuchaPluse * mWuchaXishu)
                {
                    // The tolerance test above works in pulses: with mPluseEquiv 100, stored
                    // target 10, start 0 and PlusePosition 10.05, the error is 0.05 × 100 = 5,
                    // within 10 × 1, so PosState becomes the index.
                    PosState = pos;
                    return true;
                }
                else
                    return false;
            }
            else
            {
                PosState = 1;
                return false;
            }
        }

        /// <summary>
        /// 相对坐标运动
        /// </summary>
        public bool RelMove(UInt16 pos, bool check = true)
        {
            if (pos >= 100)
                return false;
            // The stored value is used as a relative distance, so CheckPosDone compares the final
            // command position with the start position plus that value.
            double start = 0;
            // The start point is the command position, not the encoder position.
            LTDMC.dmc_get_position_unit(mCardID, mAxisNo, ref start);
            RelMove(mRunPosition[pos]);
            if (check)
            {
                return CheckPosDone(pos, start);
            }
            return false;
        }

        /// <summary>
        /// 相对坐标运动
        /// </summary>
        /// <param name="dist">运动距离</param>
        public void RelMove(double dist)
        {
            PMove(dist, AxisPosMode.相对位置);
        }


        /// <summary>
        /// 绝对坐标运动
        /// </summary>
        /// <param name="dist">运动距离</param>
        public void AbsMove(double dist)
        {
            // Here dist is the absolute target position, checked directly against the soft limits
            // in PMove.
            PMove(dist, AxisPosMode.绝对位置);
        }

        /// <summary>
        /// 点动运动
        /// </summary>
        /// <param name="dir">点动方向</param>
        public void VMove(DirControl dir = DirControl.正向)
        {
            // Moves continuously until AxisStop; ignored while the axis is already moving, and the
            // 1000 tag lets GetAxisState report 1001 after the stop.
            if (!IsRunning())
            {

                // 设置状态 - 点动状态
                PosState = 1000;
                // Same clamps as a relative move: jog, start and stop speed limited to 0.1..100
                // and written back.
                if (mJogSpeed < 0.1) mJogSpeed = 0.1;
                if (mJogSpeed > mJogMaxSpeed)
                    mJogSpeed = mJogMaxSpeed;
                if (mAxisCanshu.启动速度 < 0.1) mAxisCanshu.启动速度 = 0.1;
                if (mAxisCanshu.启动速度 > mJogMaxSpeed)
                    mAxisCanshu.启动速度 = mJogMaxSpeed;
                if (mAxisCanshu.停止速度 < 0.1) mAxisCanshu.停止速度 = 0.1;
                if (mAxisCanshu.停止速度 > mJogMaxSpeed)
                    mAxisCanshu.停止速度 = mJogMaxSpeed;
                // 设置点动速度
                LTDMC.dmc_set_profile_unit(mCardID, mAxisNo, mAxisCanshu.启动速度, mJogSpeed,
                                           mAxisCanshu.加速时间, mAxisCanshu.减速时间, mAxisCanshu.停止速度);
                // 执行点动指令
                LTDMC.dmc_vmove(mCardID, mAxisNo, (UInt16)dir);
            }
        }

        /// <summary>
        /// 电机停止运动
        /// </summary>
        /// <param name="mo">停止模式</param>
        public void AxisStop(StopMode mo = StopMode.减速停止)
        {
            // PosState is set before the stop command, so it reads 1001 even if the axis was
            // already idle.
            PosState = 1001;
            LTDMC.dmc_stop(mCardID, mAxisNo, (UInt16)mo);
        }

        /// <summary>
        /// 改变速度
        /// </summary>
        /// <param name="vel">新速度</param>
        public void ChangeSpeed(double vel)
        {
            // Clamped to 0.1..mJogMaxSpeed (100) even during a positioning move that may run up to
            // 2000, so a request of 500 becomes 100; the change time passed is 0.
            if (vel < 0.1) vel = 0.1;
            if (vel > mJogMaxSpeed)
                vel = mJogMaxSpeed;
            LTDMC.dmc_change_speed_unit(mCardID, mAxisNo, vel, 0);
        }

        /// <summary>
        /// 改变定位位置
        /// </summary>
        /// <param name="pos">新位置</param>
        public void ChangePosition(double pos)
        {
            // PosState becomes 1002 before the limit check, so a refused target still leaves 1002
            // and the rewritten profile in place.
            PosState = 1002;
            if (mAxisCanshu.定位速度 < 0.1) mAxisCanshu.定位速度 = 0.1;
            if (mAxisCanshu.定位速度 > mPosMaxSpeed)
                mAxisCanshu.定位速度 = mPosMaxSpeed;
            if (mAxisCanshu.启动速度 < 0.1) mAxisCanshu.启动速度 = 0.1;
            if (mAxisCanshu.启动速度 > mJogMaxSpeed)
                mAxisCanshu.启动速度 = mJogMaxSpeed;
            if (mAxisCanshu.停止速度 < 0.1) mAxisCanshu.停止速度 = 0.1;
            if (mAxisCanshu.停止速度 > mJogMaxSpeed)
                mAxisCanshu.停止速度 = mJogMaxSpeed;
            // 设置定位速度
            LTDMC.dmc_set_profile_unit(mCardID, mAxisNo, mAxisCanshu.启动速度, mAxisCanshu.定位速度 * mSpeedRate,
                                       mAxisCanshu.加速时间, mAxisCanshu.减速时间, mAxisCanshu.停止速度);
            // The new target is checked directly against the limits like an absolute move, but a
            // refusal is not logged.
            if (mPosLimit > mNegLimit)
            {
                if (pos > mPosLimit || pos < mNegLimit)
                {
                    return;
                }
            }
            // There is no IsRunning guard here, so the new target is sent whether or not the axis
            // is moving.
            LTDMC.dmc_update_target_position_unit(mCardID, mAxisNo, pos);
        }

        /// <summary>
        /// 判断移动是否成功
        /// </summary>
        /// <returns></returns>
        public bool CheckMoveDone()
        {
            // 等待轴停下
            if(WaitAxisStop(mMoveTimeOut))
            {
                // Sets the tolerance factor and pulse count before asking the card whether the
                // encoder agrees, so changes to mWuchaXishu or mWuchaPluse take effect on the next
                // check.
                LTDMC.dmc_set_factor_error(mCardID, mAxisNo, mWuchaXishu, mWuchaPluse);
                short success = 0;
                PublicUser.MyTime starttime = new PublicUser.MyTime();
                // Polls with no sleep for up to 1000 ms until dmc_check_success_encoder returns 1.
                while (success != 1)
                {
                    success = LTDMC.dmc_check_success_encoder(mCardID, mAxisNo);
                    if (starttime.IsTimeOut(1000))
                        break;
                }
                return success == 1;
            }
            // A stop timeout returns false at once and does not stop the axis.
            return false;
        }

        /// <summary>
        /// 设置扭矩模式
        /// </summary>
        /// <param name="torque"></param>
        /// <param name="mode"></param>
        public void TMove(Int32 torque, AxisPosMode mode = AxisPosMode.绝对位置)
        {
            // Ignored while moving; torque mode defaults to 绝对位置 (1) and no speed limit is passed.
            if(!IsRunning())
            {
                // A torque move is tagged 1000 like a jog, so GetAxisState reports 1001 after it
                // ends. The tag follows the command, so the polling task never sees 1000 on a
                // stopped axis while the move is being started.
                LTDMC.nmc_torque_move(mCardID, mAxisNo, torque,0, 0,(UInt16)mode);
                PosState = 1000;
            }
        }

        /// <summary>
        /// 改变扭矩大小
        /// </summary>
        /// <param name="torque"></param>
        public void ChangeTorque(Int32 torque)
        {
            // The new torque is sent without checking whether a torque move is active.
            LTDMC.nmc_change_torque(mCardID, mAxisNo, torque);
        }

        /// <summary>
        /// 开始比较
        /// </summary>
        /// <param name="scr"></param>
        public void StartCompare(CountSource scr)
        {
            // Enables comparison on the given count source and clears queued points, so points
            // must be added after this call.
            LTDMC.dmc_compare_set_config(mCardID, mAxisNo, 1, (UInt16)scr);
            LTDMC.dmc_compare_clear_points(mCardID, mAxisNo);
        }

        /// <summary>
        /// 停止比较
        /// </summary>
        /// <param name="scr"></param>
        public void StopCompare(CountSource scr)
        {
            // Disables comparison and clears the queue; scr is passed again only because the
            // native call needs a source.
            LTDMC.dmc_compare_set_config(mCardID, mAxisNo, 0, (UInt16)scr);
            LTDMC.dmc_compare_clear_points(mCardID, mAxisNo);
        }

        /// <summary>
        /// 添加点位
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="port"></param>
        /// <param name="cycle"></param>
        public void AddForwardPoint(double pos, UInt16 port, UInt32 cycle)
        {
            // Millimetres become pulses by truncation: 12.345 mm at 100 pulses per mm gives 1234;
            // direction 1, the given cycle and level 0.
            LTDMC.dmc_compare_add_point_cycle(mCardID, mAxisNo, (int)(pos * mPluseEquiv), 1, port, cycle, 0);
        }

        /// <summary>
        /// 添加点位
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="port"></param>
        /// <param name="cycle"></param>
        public void AddReversePoint(double pos, UInt16 port, UInt32 cycle)
        {
            // Same conversion and cycle handling as AddForwardPoint, with direction 0.
            LTDMC.dmc_compare_add_point_cycle(mCardID, mAxisNo, (int)(pos * mPluseEquiv), 0, port, cycle, 0);
        }

        /// <summary>
        /// 添加点位
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="port"></param>
        /// <param name="logic"></param>
        public void AddForwardPoint(double pos, UInt16 port, PinOutLogic logic)
        {
            // Passes cycle 0 and the PinOutLogic value as level: 0 low, 1 high, 2 invert.
            LTDMC.dmc_compare_add_point_cycle(mCardID, mAxisNo, (int)(pos * mPluseEquiv), 1, port, 0, (UInt16)logic);
        }

        /// <summary>
        /// 添加点位
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="port"></param>
        /// <param name="logic"></param>
        public void AddReversePoint(double pos, UInt16 port, PinOutLogic logic)
        {
            LTDMC.dmc_compare_add_point_cycle(mCardID, mAxisNo, (int)(pos * mPluseEquiv), 0, port, 0, (UInt16)logic);
        }
    }

    /// <summary>
    /// 输入点类
    /// </summary>
    public class MyInBit
    {
        private UInt16 mCardID = 0;
        public UInt16 number = 0;
        /// <summary>
        /// value is never written inside this class; WaitInbit passes it by ref, so the wait reads
        /// this field itself rather than a copy.
        /// </summary>
        public bool value = false;

        public MyInBit(UInt16 card,UInt16 num)
        {
            number = num;          
            mCardID = card;
        }

        /// <summary>
        /// 等待输入触发
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        public bool WaitInbit(double sec = 10.0)
        {
            // sec is the timeout in seconds, 10 by default; the result is whatever
            // PublicUser.BitOperation.WaitSignalOn returns.
            return PublicUser.BitOperation.WaitSignalOn(ref this.value, sec);
        }
    }

    /// <summary>
    /// 输出点类
    /// </summary>
    public class MyOutBit
    {
        private UInt16 mCardID = 0;
        private UInt16 number = 0;
        public bool value = false;

        public MyOutBit(UInt16 card, UInt16 num)
        {
            number = num;
            mCardID = card;
        }

        /// <summary>
        /// 设置输出为1
        /// </summary>
        public void SetBit()
        {
            // Writes level 0 to the bit, the opposite of the 1 that ResetBit writes.
            LTDMC.dmc_write_outbit(mCardID, number, 0);
        }

        /// <summary>
        /// 设置输出为0
        /// </summary>
        public void ResetBit()
        {
            LTDMC.dmc_write_outbit(mCardID, number, 1);
        }

        /// <summary>
        /// 反转输出
        /// </summary>
        public void ReverseBit(double t = 0.0)
        {
            // Negative times are raised to 0 before the reverse call.
            if (t < 0.0)
                t = 0.0;
            LTDMC.dmc_reverse_outbit(mCardID, number, t);
        }

        /// <summary>
        /// 脉冲输出
        /// </summary>
        public void PlsBit(double t, bool waitt = true)
        {
            // The width is clamped to 0.001..1.0 s; 0.25 s gives a 250 ms sleep when waitt is
            // true.
            if (t < 0.001)
                t = 0.001;
            if (t > 1.0)
                t = 1.0;
            // The bit is driven to level 1 through ResetBit before dmc_reverse_outbit runs, so the
            // pulse always starts from a known level.
            ResetBit();
            LTDMC.dmc_reverse_outbit(mCardID, number, t);
            // Sleeping for the width keeps the caller from touching the bit before the pulse time
            // has passed; with waitt false the method returns at once.
            if (waitt)
                System.Threading.Thread.Sleep((int)(t * 1000));
        }

        /// <summary>
        /// 脉冲输出
        /// </summary>
        public void PlfBit(double t, bool waitt = true)
        {
            if (t < 0.001)
                t = 0.001;
            if (t > 1.0)
                t = 1.0;
            // Mirror of PlsBit: the bit starts from level 0 through SetBit before the reverse.
            SetBit();
            LTDMC.dmc_reverse_outbit(mCardID, number, t);
            if (waitt)
                System.Threading.Thread.Sleep((int)(t * 1000));
        }

        /// <summary>
        /// 等待输出触发
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        public bool WaitOutbit(double sec = 10.0)
        {
            // Waits on the value field by ref, the same way as MyInBit.WaitInbit; this class never
            // writes that field itself.
            return PublicUser.BitOperation.WaitSignalOn(ref this.value, sec);
        }
    }

    /// <summary>
    /// 轴参数结构体
    /// </summary>
    public struct AxisCanshu
    {
        /// <summary>
        /// 启动速度(轴运动时起始速度)
        /// </summary>
        public double 启动速度;

        /// <summary>
        /// 运行速度(定位和回零速度)
        /// </summary>
        public double 定位速度;

        /// <summary>
        /// 停止速度(轴运动时停止速度)
        /// </summary>
        public double 停止速度;

        /// <summary>
        /// 加速时间(轴运动时由启动速度加速到运行速度所需时间)
        /// </summary>
        public double 加速时间;

        /// <summary>
        /// 减速时间(轴运动时由运行速度减速到停止速度所需时间)
        /// </summary>
        public double 减速时间;

        /// <summary>
        /// S曲线段时间(以S段运动时的S曲线段时间)
        /// </summary>
        public double S段时间;

        /// <summary>
        /// 异常停止时间(轴运动时出现异常时减速到停止速度所需时间)
        /// </summary>
        public double 异常停止时间;
    }

    /// <summary>
    /// 伺服数字信号(可分别定义在伺服驱动器的端子上)
    /// </summary>
    public struct ServoPin
    {
        public PinMode Alarm; //伺服报警
        public PinMode InPlace; //伺服到位
        public PinMode DecStop; //伺服异常停止
        public PinMode EmgStop; //伺服急停信号
    }

    /// <summary>
    /// 电平模式
    /// </summary>
    public struct PinMode
    {
        public bool Enable;       //功能使能
        public PinOutLogic Logic; //有效电平
    }

    /// <summary>
    /// 位置比较通道
    /// </summary>
    public struct HighCmp
    {
        public UInt32 mode;           //位置比较模式
        public CountSource source; //位置比较计数使用源
        public PinOutLogic logic;  //比较电平
        public double time;   //脉宽 单位：ms
    } 

    /// <summary>
    /// 位置比较模式
    /// </summary>
    public enum HighCmpMode
    {
        禁止比较,         //禁止位置比较功能
        等于比较值,        //当计数器中值等于当前的比较点值时，启动比较
        小于比较值,        //当计数器中值小于当前比较点值时，比较输出电平被置为设定值，否则恢复为原来的电平
        大于比较值,        //当计数器中值大于当前比较点值时，比较输出电平被置为设定值，否则恢复为原来的电平
        队列模式,        //按照固定周期和时间形成队列进行脉冲输出
        线性模式        //按照固定周期和时间进行脉冲输出
    }

    /// <summary>
    /// 比较信号脉冲输出宽度
    /// </summary>
    public enum PluseTime
    {
        HalfMS,     // 0.5ms
        OneMS,      // 1.0ms
        TenMS,      // 10ms
        HundredMS   // 100ms
    }

    /// <summary>
    /// 有效电平
    /// </summary>
    public enum PinOutLogic
    {
        /// <summary>
        /// Declaration order gives the codes cast for the card, so 取反电平 is sent as 2.
        /// </summary>
        低电平,     //0
        高电平,     //1
        取反电平    //2
    }

    /// <summary>
    /// 轴运行状态机
    /// </summary>
    public enum AxisStateMachine
    {
        /// <summary>
        /// Order must match the card's state codes because GetAxisStateMachine casts the raw
        /// number; 操作使能状态 (4) is the only state IsStateEnable accepts.
        /// </summary>
        未启动状态,    //0
        启动禁止状态,  //1
        准备启动状态,  //2
        启动状态,     //3
        操作使能状态,  //4
        停止状态,     //5
        错误触发状态,  //6  轴使能的时候同时出现报警可能出现这个状态
        错误状态      //7  清除报警恢复时可能出现这个状态
    }

    /// <summary>
    /// DMC3000、DMC5000的卡通用函数回调接口。
    /// </summary>
    /// <param name="operate_data">运动控制卡数据操作对象</param>
    public delegate UInt32 DMC3K5K_OPERATE(IntPtr operate_data);

    /// <summary>
    /// 编码器类型
    /// </summary>
    public enum EncoderType
    {
        增量式编码器,  //0
        绝对值编码器   //1
    }
    /// <summary>
    /// 计数计数
    /// </summary>
    public enum CountSource
    {
        /// <summary>
        /// The numeric value is passed as the compare source by StartCompare and StopCompare.
        /// </summary>
        指令脉冲,   //0
        编码器    //1
    }
    /// <summary>
    /// 通道
    /// </summary>
    public enum EncoderChannel
    {
        通道1,  //0
        通道2   //1
    }

    /// <summary>
    /// 轴通讯参数
    /// </summary>
    public struct CommSet
    {
        /// <summary>
        /// IP地址
        /// </summary>
        public string 地址;

        /// <summary>
        /// 波特率
        /// </summary>
        public UInt32 波特率;

        /// <summary>
        /// 校验位
        /// </summary>
        public UInt32 校验位;

        /// <summary>
        /// 数据位
        /// </summary>
        public UInt32 数据位;

        /// <summary>
        /// 停止位
        /// </summary>
        public UInt32 停止位;
    }

    /// <summary>
    /// 对应DMC3000,DMC5000的硬件正负限位参数
    /// </summary>
    public struct HardLimit
    { 
        public bool Enable;
        /// <summary>
        /// 限位触发电平
        /// </summary>
        public PinOutLogic Logic;

        /// <summary>
        /// 停止方式
        /// </summary>
        public StopMode Stop;
 
    }

    /// <summary>
    /// 停止方式
    /// </summary>
    public enum StopMode
    {
        /// <summary>
        /// Cast directly as the dmc_stop mode, so 减速停止 sends 0 and 立即停 sends 1; AxisStop defaults
        /// to 减速停止.
        /// </summary>
        减速停止, //条件预留
        立即停    //任意情况触发马上停止
    }

    /// <summary>
    /// 对应DMC3000,DMC5000软件限位参数 单位mm
    /// </summary>
    public struct SoftLimit
    {
        public bool Enable;

        public CountSource Source; //指令脉冲或者编码器

        /// <summary>
        /// 停止方式
        /// </summary>
        public StopMode Stop;

        public double PosLimit;
        public double NegLimit;

    }

    /// <summary>
    /// 回零参数
    /// </summary>
    public struct HomeCanshu
    {
        /// <summary>
        /// 回零低速
        /// </summary>
        public double 回零低速;
        /// <summary>
        /// 回零高速
        /// </summary>
        public double 回零高速;
        /// <summary>
        /// 加速时间
        /// </summary>
        public double 加速时间;
        /// <summary>
        /// 减速时间
        /// </summary>
        public double 减速时间;

        /// <summary>
        /// 偏移位置脉冲
        /// </summary>
        public double 回零偏差;

        /// <summary>
        /// 回零模式
        /// </summary>
        public UInt16 回零模式;
    }

    /// <summary>
    /// 运动方向
    /// </summary>
    public enum DirControl
    {
        /// <summary>
        /// Cast to UInt16 as the dmc_vmove direction; VMove's default 正向 sends 1.
        /// </summary>
        反向, //0
        正向  //1
    }

    public enum AxisPosMode
    {
        /// <summary>
        /// PMove both branches on this value and passes it as the dmc_pmove_unit mode; TMove
        /// defaults to 绝对位置 (1).
        /// </summary>
        相对位置, //0
        绝对位置  //1
    }

    public enum LightState
    {
        lightOff,   //0
        lightOn,    //1
        lightFlash  //2
    }
}
