namespace Mivarel.Presentation;

/// <summary>
/// Holds the precomputed trend-chart series for one fund. <see cref="FundCode"/> is the cache
/// discriminator: when the user switches funds the detail page asks <see cref="MatchesFund"/>
/// whether the cached series belongs to the new selection before drawing.
/// </summary>
public sealed class FundDetailTrendHistoryCacheState
{
    public string FundCode { get; set; } = string.Empty;

    /// <summary>
    /// Plotted series; PointCount and HasPoints go by this list alone, so the unit NAV and date
    /// lists are expected to match its length.
    /// </summary>
    public IReadOnlyList<double> Values { get; set; } = Array.Empty<double>();

    /// <summary>Parallel unit NAV series.</summary>
    public IReadOnlyList<double> UnitNavValues { get; set; } = Array.Empty<double>();

    public IReadOnlyList<DateTime> Dates { get; set; } = Array.Empty<DateTime>();

    public int PointCount => Values.Count;

    public bool HasPoints => PointCount > 0;

    /// <summary>
    /// A blank or whitespace code never matches, even when the cache was cleared to an empty code,
    /// so a cleared cache is never taken as a hit.
    /// </summary>
    public bool MatchesFund(string? fundCode)
        => !string.IsNullOrWhiteSpace(fundCode)
           && string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    public void Set(
        string fundCode,
        IReadOnlyList<double> values,
        IReadOnlyList<double> unitNavValues,
        IReadOnlyList<DateTime> dates)
    {
        // Null arguments become empty values, so readers never meet a null list or null code.
        FundCode = fundCode ?? string.Empty;
        Values = values ?? Array.Empty<double>();
        UnitNavValues = unitNavValues ?? Array.Empty<double>();
        Dates = dates ?? Array.Empty<DateTime>();
    }

    public void Clear()
    {
        FundCode = string.Empty;
        Values = Array.Empty<double>();
        UnitNavValues = Array.Empty<double>();
        Dates = Array.Empty<DateTime>();
    }
}
