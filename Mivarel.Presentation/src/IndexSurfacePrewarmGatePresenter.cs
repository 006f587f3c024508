namespace Mivarel.Presentation;

/// <summary>
/// WarmIndex 前台 gate 是否等待网络 await（纯逻辑，无 WinUI / FileSystem）。
/// </summary>
public static class IndexSurfacePrewarmGatePresenter
{
    /// <summary>
    /// 断言：磁盘命中后不得在冷启动 budget gate 内 <c>await FetchDataAsync</c>
    /// （WarmIndex 用 local-cache；将来若开启则整골 budget 被吃满）。
    /// </summary>
    public static bool AwaitNetworkInWarmIndexGate => false;

    /// <summary>
    /// 磁盘命中路径：需把网络 continuation 推到 gate 之后（<see cref="Task.Run"/> pump）。
    /// </summary>
    public static bool ShouldDeferNetworkContinuation(bool awaitInGate) => !awaitInGate;
}
