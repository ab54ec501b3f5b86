/*
 * xUnit tests of axis 0 on a freshly initialised card, covering enable, homing, stored and
 * relative moves, soft limits, jog speed changes and torque mode. Most state reads follow
 * GetAxisState; the results of HomeMove, PosMove and a stored RelMove are read without it. The
 * expected PosState codes are 3 after homing, the stored index after PosMove, 1 after a failed
 * home, 1000 while a torque move runs and 1001 after a stop.
 */
using Card_DRARAVAN;
using Xunit;

public class AxisTests : CardTest {
    [Fact]
    public void EnableAndDisable() {
        Assert.True(axis.SetAxisEnable());
        axis.GetAxisState();
        Assert.True(axis.AxisIsEnable);
        Assert.True(axis.ResetAxisEnable());
        axis.GetAxisState();
        Assert.False(axis.AxisIsEnable);
    }

    [Fact]
    public void HomeMoveReachesZero() {
        axis.AbsMove(100);
        Assert.True(axis.HomeMove());
        Assert.Equal(3, axis.PosState);
        axis.GetAxisState();
        Assert.Equal(0, axis.PlusePosition);
    }

    [Fact]
    public void HomeMoveWhileJoggingTimesOutAndStops() {
        axis.VMove();
        // The timeout is set after the jog starts; 0.2 s keeps the test short, and HomeMove is
        // expected to stop the jog when it gives up.
        axis.mHomeTimeOut = 0.2;
        Assert.False(axis.HomeMove());
        Assert.Equal(1, axis.PosState);
        axis.GetAxisState();
        Assert.False(axis.Running);
    }

    [Fact]
    public void PosMoveReachesStoredPositionAndRelMoveAdds() {
        Assert.True(axis.PosMove(2));
        Assert.Equal(2, axis.PosState);
        // 250.5 is stored position 2 from the configuration file.
        Assert.Equal(250.5, axis.PlusePosition);
        axis.RelMove(10.0);
        axis.GetAxisState();
        Assert.Equal(260.5, axis.PlusePosition);
        // 存储位置1作为相对距离，从当前位置起检查
        Assert.True(axis.RelMove((ushort)1));
        // 260.5 plus stored position 1 (100) gives 360.5.
        Assert.Equal(360.5, axis.PlusePosition);
        axis.ClearPosition();
        axis.GetAxisState();
        Assert.Equal(0, axis.PlusePosition);
    }

    [Fact]
    public void MovesAreRefused() {
        axis.SetSoftLimit(-10, 50);
        axis.AbsMove(60);
        Assert.False(axis.PosMove(100));
        axis.VMove();
        axis.AbsMove(20);
        axis.AxisStop();
        axis.GetAxisState();
        // Position 0 after the stop shows that neither the move beyond the upper limit of 50 nor
        // the move issued during the jog took effect.
        Assert.Equal(0, axis.PlusePosition);
        // 软限位乘脉冲当量写入卡，限位内的位置不被卡挡住
        axis.AbsMove(20);
        axis.GetAxisState();
        Assert.Equal(20, axis.PlusePosition);
    }

    [Fact]
    public void JogChangeSpeedAndStop() {
        axis.VMove();
        axis.GetAxisState();
        Assert.True(axis.Running);
        Assert.Equal(axis.mJogSpeed, axis.CurrentSpeed);
        axis.ChangeSpeed(20);
        axis.GetAxisState();
        Assert.Equal(20, axis.CurrentSpeed);
        axis.AxisStop();
        axis.GetAxisState();
        Assert.False(axis.Running);
        // 1001 is the state expected after any stop, whether by AxisStop or by card EStop.
        Assert.Equal(1001, axis.PosState);
    }

    [Fact]
    public void TorqueMoveRunsUntilEStop() {
        axis.TMove(100);
        axis.GetAxisState();
        Assert.True(axis.Running);
        Assert.Equal(1000, axis.PosState);
        card.EStop();
        axis.GetAxisState();
        Assert.False(axis.Running);
        Assert.Equal(1001, axis.PosState);
    }
}
