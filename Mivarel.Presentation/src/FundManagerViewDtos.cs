/*
 * Produces the text the fund manager screens show and log, plus the filter and row records they
 * pass around. Every log message is built with string.Create under InvariantCulture, so numbers
 * and booleans come out the same whatever the machine's locale. The column catalog hands star and
 * plain-text cells to FundRatingColumnCatalog so both lists share one rule, and it formats counts,
 * dates and universe labels itself. The filter records carry defaults, so an empty construction
 * already describes a complete query. The row record holds only strings that are already formatted
 * for display.
 */
namespace Mivarel.Presentation;

/// <summary>引导页磁盘日志文案（纯函数；InvariantCulture）。</summary>
public static class FundManagerBootstrapDiagLogPresenter
{
    /// <summary>
    /// The universe value is inserted exactly as given, with no check or case change, so a null
    /// shows as an empty slot.
    /// </summary>
    public static string BuildSilentRefreshReboundLog(string universe)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"silent-refresh rebound universe={universe}");

    /// <summary>
    /// Callers pass the exception type and message apart rather than the exception itself, so this
    /// class never touches exception objects.
    /// </summary>
    public static string BuildEnsureFailLog(
        string universe,
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"ensure {universe} {exceptionType}: {message}");

    public static string BuildFailLog(string exceptionType, string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"{exceptionType}: {message}");

    public static string BuildChangeFailLog(string exceptionType, string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"change {exceptionType}: {message}");

    /// <summary>
    /// keepOld is written as True or False, and the other arguments are inserted verbatim.
    /// </summary>
    public static string BuildSilentRefreshKeepOldLog(
        string code,
        bool keepOld,
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"silent-refresh {code} keep-old={keepOld} {exceptionType}: {message}");

    /// <summary>
    /// ratingDate is a plain string and is logged as given, never parsed or reformatted; only rows
    /// goes through numeric formatting.
    /// </summary>
    public static string BuildIndexSummaryLog(string code, int rows, string ratingDate)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"index {code}={rows} ratingDate={ratingDate}");

    public static string BuildIndexSoftFailLog(
        string universe,
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"index {universe} soft-fail {exceptionType}: {message}");

    public static string BuildChangeTotalLog(int rows)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"change total={rows}");

    /// <summary>
    /// The log key reads universe= but takes its value from the code argument, the same pairing the
    /// cache-hit, load and save messages below use.
    /// </summary>
    public static string BuildManagerIndexHydrateLog(string code, int diskRows, string ratingDate)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-index-hydrate universe={code} rows={diskRows} ratingDate={ratingDate}");

    public static string BuildManagerChangeHydrateLog(int diskRows)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-change-hydrate rows={diskRows}");

    public static string BuildManagerChangeCacheHitLog(int rows, string loadedAt)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-change-cache-hit rows={rows} loadedAt={loadedAt}");

    public static string BuildManagerChangeCacheLoadFailLog(
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-change-cache-load-fail {exceptionType}: {message}");

    public static string BuildManagerChangeCacheSavedLog(int rows)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-change-cache-saved rows={rows}");

    public static string BuildManagerChangeCacheSaveFailLog(
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-change-cache-save-fail {exceptionType}: {message}");

    /// <summary>
    /// loadedAt is a string, so the caller decides how the load time is formatted before it gets
    /// here.
    /// </summary>
    public static string BuildManagerIndexCacheHitLog(
        string code,
        int rows,
        string ratingDate,
        string loadedAt)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-index-cache-hit universe={code} rows={rows} ratingDate={ratingDate} loadedAt={loadedAt}");

    public static string BuildManagerIndexCacheLoadFailLog(
        string code,
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-index-cache-load-fail universe={code} {exceptionType}: {message}");

    public static string BuildManagerIndexCacheSavedLog(
        string code,
        int rows,
        string ratingDate)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-index-cache-saved universe={code} rows={rows} ratingDate={ratingDate}");

    public static string BuildManagerIndexCacheSaveFailLog(
        string code,
        string exceptionType,
        string message)
        => string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"manager-index-cache-save-fail universe={code} {exceptionType}: {message}");
}

/// <summary>基金经理列表列显示（与基金评级列规则一致）。</summary>
public static class FundManagerColumnCatalog
{
    /// <summary>
    /// Always passes false and null as the last two arguments of the shared rating formatter; how
    /// those arguments change the cell is decided there.
    /// </summary>
    public static string FormatStarCell(int? star)
        => FundRatingColumnCatalog.FormatStarCell(star, false, null);

    public static string FormatText(string? text)
        => FundRatingColumnCatalog.FormatText(text);

    /// <summary>
    /// Zero or a negative count shows as a dash, so 0 gives "—" while 3 gives "3".
    /// </summary>
    public static string FormatCount(int count)
        => count <= 0 ? "—" : count.ToString(System.Globalization.CultureInfo.InvariantCulture);

    public static string FormatDate(string? text)
    {
        // Null, empty and whitespace-only input all show as the dash placeholder.
        if (string.IsNullOrWhiteSpace(text))
        {
            return "—";
        }

        // TryParse is given no culture, so it reads the text with the current culture and the same
        // string can parse differently on another locale. A successful parse is written as
        // yyyy-MM-dd with the invariant culture, and any time part is dropped.
        if (System.DateTime.TryParse(text, out var when))
        {
            return when.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        // Text that cannot be parsed is shown trimmed instead of as a dash, so odd values stay
        // visible.
        return text.Trim();
    }

    /// <summary>
    /// The match ignores case, so "q" and "Q" give the same label. Any unmatched value, including
    /// empty, falls through to the public label. A null argument throws, because ToUpperInvariant
    /// is called on it.
    /// </summary>
    public static string UniverseLabel(string universe)
        => universe.ToUpperInvariant() switch
        {
            "Q" => "集合",
            "S" => "私募",
            _ => "公募"
        };
}

/// <summary>基金经理列表过滤（与 gRPC/Application 查询对齐）。</summary>
public sealed record FundManagerIndexListFilter(
    FundManagerUniverseFilter Universe = FundManagerUniverseFilter.PublicF,
    int? Star = null,
    string Keyword = "",
    string SortColumn = "star",
    string SortOrder = "desc")
{
    /// <summary>
    /// Each positional parameter is declared again as an init property seeded from that parameter.
    /// With the defaults the filter means the public universe, no star filter, no keyword, and star
    /// descending.
    /// </summary>
    public FundManagerUniverseFilter Universe { get; init; } = Universe;
    public int? Star { get; init; } = Star;
    public string Keyword { get; init; } = Keyword;
    public string SortColumn { get; init; } = SortColumn;
    public string SortOrder { get; init; } = SortOrder;
}

/// <summary>基金经理变更列表过滤。</summary>
public sealed record FundManagerChangeListFilter(
    string Keyword = "",
    string SortColumn = "date",
    string SortOrder = "desc")
{
    /// <summary>
    /// By default there is no keyword and the list is sorted by date, newest first.
    /// </summary>
    public string Keyword { get; init; } = Keyword;
    public string SortColumn { get; init; } = SortColumn;
    public string SortOrder { get; init; } = SortOrder;
}

/// <summary>基金经理表格行（列索引列）。</summary>
public sealed record FundManagerIndexRowView(
    int MgrUid,
    string ManagerName,
    string CompanyHint,
    string StarText,
    string ActiveFundCountText,
    string FirstTenureDateText,
    string EducationText);
