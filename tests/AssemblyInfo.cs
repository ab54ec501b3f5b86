// 控制卡（替身）在整个进程中只有一份状态，测试不能并行
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
