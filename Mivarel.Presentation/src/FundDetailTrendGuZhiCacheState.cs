/*
 * Holds the last loaded GuZhi chart for one fund, together with flags for the load outcome and a
 * flag for a poll in progress.
 */
namespace Mivarel.Presentation;

public sealed class FundDetailTrendGuZhiCacheState
{
    public string FundCode { get; set; } = string.Empty;

    public FundDetailGuZhiTrendChartData? ChartData { get; set; }

    public bool LoadFailed { get; set; }

    public bool Empty { get; set; }

    public bool AuthRequired { get; set; }

    public bool PollInFlight { get; set; }

    public bool HasChartData => ChartData is not null;

    /// <summary>
    /// The match is case-insensitive. A blank code never matches, even against the empty cached
    /// code.
    /// </summary>
    public bool MatchesFund(string? fundCode) =>
        !string.IsNullOrWhiteSpace(fundCode)
        && string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Storing data clears the failure, empty and auth flags but leaves PollInFlight as it is.
    /// </summary>
    public void SetCache(string? fundCode, FundDetailGuZhiTrendChartData? chartData)
    {
        FundCode = fundCode ?? string.Empty;
        ChartData = chartData;
        LoadFailed = false;
        Empty = false;
        AuthRequired = false;
    }

    /// <summary>
    /// Drops the data but keeps the outcome flags; Clear resets both and the poll flag as well.
    /// </summary>
    public void InvalidateCache()
    {
        FundCode = string.Empty;
        ChartData = null;
    }

    public void ClearUnavailableFlags()
    {
        LoadFailed = false;
        Empty = false;
        AuthRequired = false;
    }

    public void Clear()
    {
        InvalidateCache();
        ClearUnavailableFlags();
        PollInFlight = false;
    }
}
