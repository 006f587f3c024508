using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 指数市场页 PRINTALLLOG（<c>IndexMarketPage.xaml.cs ReportDiagLogAsync</c>）日志行格式化。
/// 这些是「固化的结构化日志」（调用方再追加时间戳、截断、写 StorageFolder），
/// 因此精确的 InvariantCulture 数字插值必须保留。
/// </summary>
public static class IndexMarketDiagLogPresenter
{
    /// <summary>quote refresh fail 行。</summary>
    public static string BuildQuoteRefreshFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"quote refresh fail: {message}");

    /// <summary>quote segment ok 行。</summary>
    public static string BuildQuoteSegmentOkLog(string segment, int bars, long ms) =>
        string.Create(CultureInfo.InvariantCulture, $"quote segment={segment} bars={bars} ms={ms} ok");

    /// <summary>quote segment fail 行。</summary>
    public static string BuildQuoteSegmentFailLog(string segment, long ms, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"quote segment={segment} ms={ms} fail: {message}");

    /// <summary>fail 行。</summary>
    public static string BuildFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"fail: {message}");

    /// <summary>cache-save-fail 行。</summary>
    public static string BuildCacheSaveFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"cache-save-fail: {message}");

    /// <summary>older-page-fail 行。</summary>
    public static string BuildOlderPageFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"older-page-fail: {message}");

    /// <summary>
    /// observe-ui-fail 行（IndexMarketPage 的包装方法）。模式为
    /// <c>string.Create($"[{tag}] {ex}")</c> —— 其中 <c>{ex}</c> 是 exception 对象，
    /// 于是不变量文化下呈现为 <c>ex.ToString()</c>，因此调用方传入该字符串而非
    /// exception，使该行与插值逐字一致。
    /// </summary>
    public static string BuildObserveUiFailLog(string tag, string exceptionText) =>
        string.Create(CultureInfo.InvariantCulture, $"[{tag}] {exceptionText}");

    /// <summary>
    /// load mode 行包含 7 个以空格连接的键值字段。
    /// </summary>
    public static string BuildLoadModeLog(
        string mode,
        bool useMinutePath,
        string periodKind,
        string code,
        string tradeDay,
        string marketPhase,
        string assetType) =>
        string.Create(CultureInfo.InvariantCulture,
            $"load mode={mode} family={(useMinutePath ? "minute" : "daily")} period={periodKind} code={code} tradeDay={tradeDay} phase={marketPhase} assetType={assetType}");

    /// <summary>selected board daily fail 行。</summary>
    public static string BuildSelectedBoardDailyFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"selected board daily fail: {message}");

    /// <summary>
    /// minutePhase 行。<paramref name="outcome"/> 是预格式化的
    /// <c>ok days=…</c> / <c>fail …</c> 片段，以避免在 presenter 中依赖调用方的
    /// OK-vs-FAIL 分类 —— 精确的拼接得以保留。
    /// </summary>
    public static string BuildMinutePhaseLog(string phase, int days, long ms, string outcome) =>
        string.Create(CultureInfo.InvariantCulture,
            $"minutePhase={phase} days={days} ms={ms} {outcome}");
}
