/*
 * Base class that gives each test a new card initialised as card 0, plus its axis 0; xUnit closes
 * the card again through Dispose after each test.
 */
using System;
using Card_DRARAVAN;
using Xunit;

// 每个测试：CardInit(0)启动控制卡（替身），结束时CardClose
public abstract class CardTest : IDisposable {
    protected MyCard card = new MyCard();
    protected MyAxis axis;

    static CardTest() {
        // 测试本身运行在线程池线程上，控制卡的两个轮询循环也各占一个线程池线程
        System.Threading.ThreadPool.SetMinThreads(8, 8);
    }

    protected CardTest() {
        Assert.True(card.CardInit(0));
        axis = card.mAxis[0];
    }

    public void Dispose() {
        card.CardClose();
    }
}
