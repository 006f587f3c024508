/*
 * Builds one-line key=value log texts that record how each surface was painted when it was
 * activated or opened: the surface kind, the handler time in milliseconds, whether content came
 * from memory or the network, and a fast-path flag. Every builder is a pure function that formats
 * its arguments with the invariant culture, so numbers never pick up locale-specific signs. String
 * arguments are inserted verbatim, without quoting or escaping. Fixed cases are kept as constants,
 * and the failure builders append an exception type and message as free text after the kind.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

/// <summary>Surface 激活/打开 计时日志文案（FundCompare、Index/Listed、Guzhi 软刷新等）。格式锁定见 SurfaceActivateLogPresenterTests。</summary>
public static class SurfaceActivateLogPresenter
{
    /// <summary>
    /// This is the same text BuildAccountAssetsLog returns for paintedFrom "memory", so if one
    /// format changes without the other, the two spellings of one event diverge.
    /// </summary>
    public const string AccountAssetsPaintedFromMemoryLog = "kind=account-assets paintedFrom=memory";

    public const string AccountReportPaintedFromMemoryLog = "kind=account-report paintedFrom=memory";

    public const string AccountReportPaintedFromNetworkLog = "kind=account-report paintedFrom=network";

    /// <summary>
    /// The index-period constants pair memory with fastPath=1 and network with fastPath=0, and no
    /// builder exists for other combinations.
    /// </summary>
    public const string IndexPeriodPaintedFromMemoryLog = "kind=index-period paintedFrom=memory fastPath=1";

    public const string IndexPeriodPaintedFromNetworkLog =
        "kind=index-period paintedFrom=network fastPath=0";

    /// <summary>
    /// After the kind, the failure line is not key=value: the exception type and message follow as
    /// free text, so a message containing spaces or '=' runs into the line unchanged.
    /// </summary>
    public static string BuildIndexOpenFailedLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=index open-failed {exceptionType}: {message}");

    public static string BuildIndexChartLog(string code, long handlerElapsedMs, string paintedFrom) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=index mode=chart code={code} handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom}");

    public static string BuildIndexBrowseLog(long handlerElapsedMs, string paintedFrom) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=index mode=browse handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom}");

    /// <summary>
    /// Unlike BuildListedBrowseLog, the chart variant records the code but no paintedFrom field.
    /// </summary>
    public static string BuildListedChartLog(string code, long handlerElapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=listed mode=chart code={code} handlerElapsedMs={handlerElapsedMs}");

    public static string BuildListedBrowseLog(long handlerElapsedMs, string paintedFrom) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=listed mode=browse handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom}");

    public static string BuildRatingLog(string paintedFrom, int fastPath, string universe) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=rating paintedFrom={paintedFrom} fastPath={fastPath} universe={universe}");

    /// <summary>
    /// The universe and focus variants share kind=manager and differ only in their final key,
    /// universe= versus focus=.
    /// </summary>
    public static string BuildManagerUniverseLog(string paintedFrom, int fastPath, string universe) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=manager paintedFrom={paintedFrom} fastPath={fastPath} universe={universe}");

    public static string BuildManagerFocusLog(string paintedFrom, int fastPath, string focus) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=manager paintedFrom={paintedFrom} fastPath={fastPath} focus={focus}");

    public static string BuildCompanyLog(string paintedFrom, int fastPath, string segment) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=company paintedFrom={paintedFrom} fastPath={fastPath} segment={segment}");

    public static string BuildAccountAssetsLog(string paintedFrom) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=account-assets paintedFrom={paintedFrom}");

    /// <summary>
    /// Booleans interpolate as True or False while fastPath stays a number; for example (42,
    /// "memory", true, false, true, 1) gives "kind=account handlerElapsedMs=42 paintedFrom=memory
    /// refreshOnOpen=True stale=False hasStats=True fastPath=1".
    /// </summary>
    public static string BuildAccountLog(
        long handlerElapsedMs,
        string paintedFrom,
        bool refreshOnOpen,
        bool stale,
        bool hasStats,
        int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=account handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom} refreshOnOpen={refreshOnOpen} stale={stale} hasStats={hasStats} fastPath={fastPath}");

    public static string BuildAccountWarmShellLog(string section, string target, long handlerElapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=account-warm-shell section={section} target={target} handlerElapsedMs={handlerElapsedMs}");

    /// <summary>
    /// The fields paintedFrom=memory and soft-refresh=done are fixed, so only the elapsed time and
    /// the three counters vary.
    /// </summary>
    public static string BuildGuzhiSoftRefreshDoneLog(
        long elapsedMs,
        int items,
        int actualFilled,
        int sameDataVer) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=guzhi paintedFrom=memory soft-refresh=done elapsedMs={elapsedMs} items={items} actualFilled={actualFilled} sameDataVer={sameDataVer}");

    /// <summary>
    /// Here stale is an int rather than a bool as in BuildAccountLog, so it prints as whatever
    /// integer the caller passes instead of True or False.
    /// </summary>
    public static string BuildFundAnnouncementLog(
        long handlerElapsedMs,
        string paintedFrom,
        int fastPath,
        int stale,
        string universe) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=fund-announcement handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom} fastPath={fastPath} stale={stale} universe={universe}");

    public static string BuildFundAnnouncementFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=fund-announcement {exceptionType}: {message}");

    /// <summary>
    /// paintedFrom is fixed to memory, so callers choose only the timing and fastPath.
    /// </summary>
    public static string BuildFundCompareLog(long handlerElapsedMs, int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=fund-compare handlerElapsedMs={handlerElapsedMs} paintedFrom=memory fastPath={fastPath}");

    public static string BuildPrivatePeHoldersLog(
        long handlerElapsedMs,
        string paintedFrom,
        int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=private-pe-holders handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom} fastPath={fastPath}");

    public static string BuildResearchReportLog(
        long handlerElapsedMs,
        string paintedFrom,
        int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=research-report handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom} fastPath={fastPath}");

    public static string BuildResearchReportFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=research-report {exceptionType}: {message}");

    public static string BuildSeasonReportLog(long handlerElapsedMs, string paintedFrom, int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=season-report handlerElapsedMs={handlerElapsedMs} paintedFrom={paintedFrom} fastPath={fastPath}");

    /// <summary>
    /// stage is placed between kind=smart-pick and soft-fail; for example ("rating", "IOException",
    /// "x") yields "kind=smart-pick rating soft-fail IOException: x".
    /// </summary>
    public static string BuildSmartPickSoftFailLog(string stage, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=smart-pick {stage} soft-fail {exceptionType}: {message}");

    public static string BuildSmartPickMgrlistReadyLog(int changeReady) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=smart-pick mgrlist-ready changeReady={changeReady}");

    public static string BuildTimerBuyCompareLog(long handlerElapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=timerbuy-cmp handlerElapsedMs={handlerElapsedMs}");

    /// <summary>
    /// The caller supplies the kind value itself, so this builder can emit lines under any kind
    /// name, including names the dedicated builders above also produce.
    /// </summary>
    public static string BuildPanelActionLog(string kind, string paintedFrom, int fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"kind={kind} paintedFrom={paintedFrom} fastPath={fastPath}");

    /// <summary>
    /// paintedFrom=memory is fixed, and ratingReady and changeReady are logged as integers in that
    /// order, before the elapsed time.
    /// </summary>
    public static string BuildSmartPickPaintedFromMemoryLog(int ratingReady, int changeReady, long handlerElapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=smart-pick paintedFrom=memory ratingReady={ratingReady} changeReady={changeReady} handlerElapsedMs={handlerElapsedMs}");
}
