/*
 * Supplies the fixed log lines, and two formatted ones, written when the in-memory fund catalog is
 * replaced, seeded, reset or marked ready. The output of each builder depends only on its
 * arguments.
 */
using System.Globalization;

namespace Mivarel.Presentation
{
    /// <summary>
    /// <c>FundCatalogState</c> 内存目录状态相关的诊断日志行生成器。
    /// <para>
    /// 这里的所有 <c>BuildXxxLog</c> 都是<b>纯函数</b>：
    /// 输入参数完全决定输出字符串，可在不启动 GUI 的情况下稳定断言文案不变。
    /// </para>
    /// <list type="bullet">
    /// <item><c>replace-companies count=N reMarked=True|False</c>：写目录来源/冷却标记；</item>
    /// <item><c>mark-ready source=startup</c> / <c>load+mark-ready source=navbin-reload</c>：键。</item>
    /// </list>
    /// </summary>
    public static class FundCatalogStateLogPresenter
    {
        /// <summary>启动期标记目录就绪时写入的日志行。</summary>
        public const string MarkReadyStartupLog = "mark-ready source=startup";

        /// <summary>启动期预热失败后重置时写入的日志行。</summary>
        public const string ResetStartupFailLog = "reset source=startup-fail";

        /// <summary>看板页面外壳失效重置时写入的日志行。</summary>
        public const string ResetBoardShellInvalidateLog = "reset source=board-shell-invalidate";

        /// <summary>从磁盘重新载入目录并标记就绪时写入的日志行。</summary>
        public const string LoadMarkReadyNavbinReloadLog = "load+mark-ready source=navbin-reload";

        /// <summary>
        /// InvariantCulture keeps the number independent of the thread culture, and the bool prints
        /// as True or False: (42, true) gives "replace-companies count=42 reMarked=True".
        /// </summary>
        public static string BuildReplaceCompaniesLog(int count, bool reMarked)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"replace-companies count={count} reMarked={reMarked}");

        /// <summary>
        /// Uses the same invariant formatting; a count of 0 gives "seed-companies-from-bin
        /// count=0".
        /// </summary>
        public static string BuildSeedCompaniesFromBinLog(int count)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"seed-companies-from-bin count={count}");
    }
}
