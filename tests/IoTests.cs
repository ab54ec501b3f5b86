/*
 * Tests of digital outputs. Output state is read back by polling, and output 35 is wired to input
 * 35, so the tests wait with timeouts instead of checking at once.
 */
using System.Threading;
using Xunit;

public class IoTests : CardTest {
    [Fact]
    public void SetBitDrivesOutputAndWiredInputResetBitClearsThem() {
        // 35在第二组端口（只有8个有效位）
        card.OutbitValue[35].SetBit();
        Assert.True(card.OutbitValue[35].WaitOutbit(1));
        Assert.True(card.InbitValue[35].WaitInbit(1));
        card.OutbitValue[35].ResetBit();
        // The 50 ms sleep lets polling pick up the cleared output before value is read directly.
        Thread.Sleep(50);
        Assert.False(card.OutbitValue[35].value);
        Assert.False(card.InbitValue[35].WaitInbit(0.1));
    }

    [Fact]
    public void PlsBitIsOnDuringThePulseOnly() {
        card.OutbitValue[2].PlsBit(0.3, false);
        Assert.True(card.OutbitValue[2].WaitOutbit(0.2));
        Thread.Sleep(500);
        Assert.False(card.OutbitValue[2].value);
    }
}
