/*
 * Formats the runtime log lines for the board valuation path: fetch outcomes, the load timing
 * breakdown, board build and reuse, column notification, apply and soft-refresh skips. Every
 * builder interpolates through string.Create with the invariant culture. Integers and strings are
 * written as passed. Doubles are formatted explicitly, so the output is stable regardless of the
 * thread culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>板卡估值加载 / 构建 / 应用热路径运行时日志（hot path，字符串格式化已脱离 View）。</summary>
public static class BoardGuzhiBoardRuntimeLogPresenter
{
    /// <summary>
    /// loggedIn is an int printed as passed, not converted from a bool.
    /// </summary>
    public static string BuildBoardFetchUnchangedWithoutLocalLog(string dataVer, int loggedIn) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-fetch unchanged-without-local dataver={dataVer} loggedIn={loggedIn}");

    public static string BuildBoardFetchKeepOldEmptySnapshotLog(int existingCount, string dataVer) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-fetch keep-old empty-snapshot existing={existingCount} dataver={dataVer}");

    /// <summary>
    /// The four millisecond timings and the row count all go on a single line, so one load can be
    /// read from one entry.
    /// </summary>
    public static string BuildLoadBreakdownLog(long cacheLoadMs, long fetchMs, long navLookupMs, long setupDateMs, int rows) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-load-breakdown cacheLoadMs={cacheLoadMs} fetchMs={fetchMs} navLookupMs={navLookupMs} setupDateMs={setupDateMs} rows={rows}");

    public static string BuildBoardBuildReuseTimeLog(string dataVer, int items, string gzTime) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-build reuse-time dataver={dataVer} items={items} gzTime={gzTime}");

    public static string BuildBoardBuildReuseLog(string dataVer, int items, int navLookup, string sampleLatestDate) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-build reuse dataver={dataVer} items={items} navLookup={navLookup} sampleLatestDate={sampleLatestDate}");

    /// <summary>
    /// allocMb is forced to two decimals with "F2", so 1.5 prints as "1.50" and 0.004 as "0.00".
    /// The offUi=1 field is fixed text in the template and is not derived from any argument.
    /// </summary>
    public static string BuildBoardBuildLog(
        int gzrq,
        int items,
        int actualFilled,
        string sampleLatestDate,
        string dataVer,
        int navLookup,
        long buildMs,
        double allocMb) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-build gzrq={gzrq} items={items} actualFilled={actualFilled} sampleLatestDate={sampleLatestDate} dataver={dataVer} navLookup={navLookup} buildMs={buildMs} offUi=1 allocMb={allocMb.ToString("F2", CultureInfo.InvariantCulture)}");

    /// <summary>
    /// changed and display are joined with a slash, so changed=3 and display=40 print as
    /// "changed=3/40".
    /// </summary>
    public static string BuildSetupColumnsNotifiedLog(int changed, int display, int companyKinds, long scanMs) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-setup-columns-notified changed={changed}/{display} companyKinds={companyKinds} scanMs={scanMs}");

    /// <summary>
    /// hint is inserted without escaping, so any spaces in it run into the key=value layout.
    /// </summary>
    public static string BuildBoardApplySkipEmptyLog(int sourceCount, string dataVer, string hint) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-apply-skip empty snapshot preserves source={sourceCount} dataver={dataVer} hint={hint}");

    /// <summary>
    /// This uses the same two-decimal allocMb formatting as the build line, so the apply and build
    /// entries can be compared directly.
    /// </summary>
    public static string BuildBoardApplyLog(
        int gzrq,
        int items,
        int display,
        int actualFilled,
        string dataVer,
        double allocMb) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-board-apply gzrq={gzrq} items={items} display={display} actualFilled={actualFilled} dataver={dataVer} allocMb={allocMb.ToString("F2", CultureInfo.InvariantCulture)}");

    public static string BuildSoftRefreshSkipLog(long elapsedMs, string dataVer, int items, int actualFilled) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-soft-refresh skip elapsedMs={elapsedMs} dataver={dataVer} items={items} actualFilled={actualFilled}");
}
