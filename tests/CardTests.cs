/*
 * Tests of card start-up and configuration. CardStartTests build their own cards and check axis,
 * input and output counts, values loaded from the configuration file, polling ending at CardClose,
 * an 8-axis setup set through the native stub_set_total_axes call, and an absent card 1 that still
 * builds its axes offline. CardTests use the shared base class to check reset and configuration
 * reload.
 */
using System.Runtime.InteropServices;
using Card_DRARAVAN;
using Xunit;

public class CardStartTests {
    [DllImport("LTDMC")] static extern void stub_set_total_axes(uint axes);

    [Fact]
    public void CardInitBuildsAxesAndBitsAndCardCloseEndsPolling() {
        MyCard card = new MyCard();
        Assert.True(card.CardInit(0));
        Assert.NotNull(card.mAxis[31]);
        Assert.Equal(40, card.mTotalInNo);
        Assert.Equal(40, card.mTotalOutNo);
        Assert.NotNull(card.InbitValue[39]);
        Assert.NotNull(card.OutbitValue[39]);
        // 配置文件中的参数读入轴0，高速比较取轴17的脉冲当量
        Assert.Equal(1000, card.mAxis[0].mPluseEquiv);
        Assert.Equal(250.5, card.mAxis[0].mRunPosition[2]);
        Assert.Equal(30, card.mAxis[0].mHomeTimeOut);
        foreach (HighCompare cmp in card.mCompare) {
            Assert.Equal(500, cmp.mEncoderEquiv);
        }
        card.CardClose();
        // 轮询已停止，输出变化不再读入
        card.OutbitValue[0].SetBit();
        // WaitOutbit learns of the output change only through polling, so with polling ended it
        // times out after 0.1 s.
        Assert.False(card.OutbitValue[0].WaitOutbit(0.1));
    }

    [Fact]
    public void CardInitOfEightAxisCardStartsPolling() {
        stub_set_total_axes(8);
        MyCard card = new MyCard();
        try {
            Assert.True(card.CardInit(0));
            // With 8 axes the compare channels get encoder equivalent 1, not the 500 seen with 32
            // axes.
            Assert.Equal(1, card.mCompare[5].mEncoderEquiv);
            card.OutbitValue[0].SetBit();
            Assert.True(card.OutbitValue[0].WaitOutbit(1));
        } finally {
            // The axis count is process-wide, so finally restores 32 even when an assertion fails.
            stub_set_total_axes(32);
            card.CardClose();
        }
    }

    [Fact]
    public void CardInitOfMissingCardBuildsAxesOffline() {
        MyCard card = new MyCard();
        Assert.False(card.CardInit(1));
        Assert.False(card.mCardState);
        Assert.NotNull(card.mAxis[31]);
        Assert.Equal(1000, card.mAxis[0].mPluseEquiv);
    }
}

public class CardTests : CardTest {
    [Fact]
    public void CardResetEnablesEveryAxis() {
        Assert.True(card.CardReset());
        foreach (MyAxis a in card.mAxis) {
            a.GetAxisState();
            Assert.True(a.AxisIsEnable);
        }
    }

    [Fact]
    public void ReadCardConfigRestoresFileValues() {
        axis.mPluseEquiv = 1;
        axis.mRunPosition[1] = 7;
        // ReadCardConfig overwrites both changed values with the file's values, 1000 and 100.
        card.ReadCardConfig();
        Assert.Equal(1000, axis.mPluseEquiv);
        Assert.Equal(100, axis.mRunPosition[1]);
    }
}
