/*
 * Turns startup stage results into two decisions: whether the catalog must be reset, which depends
 * only on version resolution, and whether the foundation is ready, which needs all five flags to
 * be true.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 启动前地基（版本/名典/示意数据）成功判定与失败策略。
/// 纯函数：由 <c>App</c> 传入阶段布尔。
/// </summary>
public static class AppStartupFoundationEvaluator
{
    /// <summary>
    /// 版本解析失败时应重置 Catalog。
    /// </summary>
    public static bool ShouldResetCatalogOnFailure(bool resolveVersionSucceeded)
    {
        return !resolveVersionSucceeded;
    }

    /// <summary>
    /// 版本、名典、meta、示意数据及其二进制格式任一缺失则不得视为就绪。
    /// </summary>
    public static bool IsFoundationReady(
        bool resolveVersionSucceeded,
        bool namesLoaded,
        bool metaLoaded,
        bool hasWarmPair,
        bool warmPairIsBinary)
    {
        // A warm pair that exists but is not binary still fails readiness.
        return resolveVersionSucceeded
               && namesLoaded
               && metaLoaded
               && hasWarmPair
               && warmPairIsBinary;
    }
}
