/*
 * Runs a motion card through its main features in order and prints each result: initialise card 0,
 * enable and home axis 0, move to stored positions 1 and 2, then jog forward, change speed and
 * stop. It then drives output 3 and waits up to 1 second for input 3, and pulses output 4. Next it
 * adds position-compare and high-speed-compare points, stops both compares and clears the
 * position. CardClose ends the run.
 */
using System;
using Card_DRARAVAN;

namespace Example {
    class Program {
        static void Main() {
            MyCard card = new MyCard();
            Console.WriteLine("控制卡初始化: " + card.CardInit(0));
            MyAxis axis = card.mAxis[0];

            Console.WriteLine("轴0上使能: " + axis.SetAxisEnable());
            // HomeMove returns only when homing ends; the tests expect PosState 3 after a
            // successful home.
            Console.WriteLine("轴0回零: " + axis.HomeMove() + "，状态 " + axis.PosState);
            for (ushort i = 1; i <= 2; i++) {
                Console.WriteLine("定位到位置" + i + ": " + axis.PosMove(i) + "，位置 " + axis.PlusePosition);
            }

            axis.VMove(DirControl.正向);
            // GetAxisState refreshes Running and CurrentSpeed, so it is called before each read of
            // them.
            axis.GetAxisState();
            Console.WriteLine("点动: 运行 " + axis.Running + "，速度 " + axis.CurrentSpeed);
            axis.ChangeSpeed(20);
            axis.GetAxisState();
            Console.WriteLine("改变速度: " + axis.CurrentSpeed);
            axis.AxisStop();
            axis.GetAxisState();
            Console.WriteLine("停止: 运行 " + axis.Running + "，状态 " + axis.PosState);

            card.OutbitValue[3].SetBit();
            Console.WriteLine("输出3置位，等待输入3: " + card.InbitValue[3].WaitInbit(1));
            card.OutbitValue[3].ResetBit();
            card.OutbitValue[4].PlsBit(0.1);
            Console.WriteLine("输出4脉冲0.1秒完成");

            axis.StartCompare(CountSource.编码器);
            axis.AddForwardPoint(50, 5, 100);
            axis.AddReversePoint(20, 5, PinOutLogic.低电平);
            Console.WriteLine("轴0位置比较点已添加");
            card.mCompare[0].StartHighCompare(500);
            card.mCompare[0].AddHighCompare(12.5);
            Console.WriteLine("高速比较点已添加，编码器当量 " + card.mCompare[0].mEncoderEquiv);
            card.mCompare[0].StopHighCompare();
            axis.StopCompare(CountSource.编码器);
            card.ClearPosition(0);

            card.CardClose();
            Console.WriteLine("控制卡已关闭");
        }
    }
}
