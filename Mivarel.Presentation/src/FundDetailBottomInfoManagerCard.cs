/*
 * Holds the display text for one fund manager card and derives the lists that the card's views
 * need. Every derived property is computed again on each access, so each read returns a new list
 * that reflects the record's current values. The tenure rating rows and the metric tiles draw on
 * the same tenure fields but use different orders, and both leave out values that are blank or
 * equal to "---". The dense table row instead shows missing values as "---".
 */
namespace Mivarel.Presentation;

public sealed record FundDetailBottomInfoManagerCard(
    string Name,
    string TenureText,
    string StatusText,
    string GenderText,
    string EducationText,
    string BiographyText,
    string? AvatarUrl = null,
    string? MgrUidText = null,
    string? StarText = null,
    string? TenureStarText = null,
    string? TenureReturnText = null,
    string? TenureDrawdownText = null,
    string? TenureSharpeText = null,
    string? TenureRadarComment = null,
    string? TenureCompositeText = null,
    string? TenurePeerText = null,
    string? TenureRatingDateText = null,
    string? CompanyHintText = null,
    string? TenureDurationText = null,
    string? ActiveFundsTitle = null,
    IReadOnlyList<FundDetailManagerActiveFundRow>? ActiveFunds = null,
    string? TenuresTitle = null,
    IReadOnlyList<FundDetailManagerTenureRow>? Tenures = null,
    string? TenureStartText = null,
    string? TenureEndText = null,
    string? AgeText = null,
    string? CareerYearsText = null)
{
    public IReadOnlyList<FundDetailBottomInfoKvItem> TenureRatingRows => BuildTenureRatingRows();

    public IReadOnlyList<FundDetailHoldingsMetricTile> MetricTiles => BuildMetricTiles();

    public IReadOnlyList<FundDetailManagerActiveFundRow> ActiveFundRows =>
        ActiveFunds ?? Array.Empty<FundDetailManagerActiveFundRow>();

    public IReadOnlyList<FundDetailManagerTenureRow> TenureRows =>
        Tenures ?? Array.Empty<FundDetailManagerTenureRow>();

    /// <summary>
    /// Returns eight cells in a fixed column order. Start and end dates fall back to splitting
    /// TenureText, and career years fall back to TenureDurationText. The biography is cut to 36
    /// characters.
    /// </summary>
    public IReadOnlyList<string> DenseTableCells =>
        [
            BlankToDash(Name),
            BlankToDash(GenderText),
            BlankToDash(TenureStartText ?? SplitTenureStart(TenureText)),
            BlankToDash(TenureEndText ?? SplitTenureEnd(TenureText)),
            BlankToDash(AgeText),
            BlankToDash(CareerYearsText ?? TenureDurationText),
            BlankToDash(EducationText),
            TruncateBio(BiographyText, 36)
        ];

    private static string BlankToDash(string? value) =>
        string.IsNullOrWhiteSpace(value) ? "---" : value.Trim();

    /// <summary>
    /// Uses the text before " — " as the start date, so "2019-01-02 — 2023-05-06" gives
    /// "2019-01-02". If there is no separator, or the separator is at index 0, the whole text is
    /// returned trimmed.
    /// </summary>
    private static string SplitTenureStart(string tenureText)
    {
        var separatorIndex = tenureText.IndexOf(" — ", StringComparison.Ordinal);
        return separatorIndex > 0 ? tenureText[..separatorIndex].Trim() : tenureText.Trim();
    }

    /// <summary>
    /// Uses the text after " — " as the end date, so the example above gives "2023-05-06". If there
    /// is no usable separator, it returns "---" so the start date is not repeated in the end
    /// column.
    /// </summary>
    private static string SplitTenureEnd(string tenureText)
    {
        var separatorIndex = tenureText.IndexOf(" — ", StringComparison.Ordinal);
        return separatorIndex > 0 ? tenureText[(separatorIndex + " — ".Length)..].Trim() : "---";
    }

    /// <summary>
    /// Returns "---" for an empty biography or for the shared empty-biography copy. Line breaks
    /// become spaces so the text stays on one line, and "\r\n" becomes two spaces. With maxChars
    /// 36, a 50-character biography keeps 35 characters plus "…", which totals 36.
    /// </summary>
    private static string TruncateBio(string bio, int maxChars)
    {
        if (string.IsNullOrWhiteSpace(bio) || bio == FundDetailEmptyCopyPresenter.BiographyEmpty)
        {
            return "---";
        }

        var normalized = bio.Trim().Replace('\r', ' ').Replace('\n', ' ');
        return normalized.Length <= maxChars
            ? normalized
            : normalized[..(maxChars - 1)] + "…";
    }

    /// <summary>
    /// Builds up to seven label and value rows in the order star, composite, peer, return,
    /// drawdown, Sharpe, rating date. Absent values are skipped.
    /// </summary>
    private IReadOnlyList<FundDetailBottomInfoKvItem> BuildTenureRatingRows()
    {
        var rows = new List<FundDetailBottomInfoKvItem>(8);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.TenureStar, TenureStarText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.CompositeScore, TenureCompositeText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.PeerPercentile, TenurePeerText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.AnnualReturn, TenureReturnText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.MaxDrawdown, TenureDrawdownText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.Sharpe, TenureSharpeText);
        AddRow(rows, FundDetailBottomInfoCopyPresenter.RatingDate, TenureRatingDateText);
        return rows;
    }

    /// <summary>
    /// Builds up to six tiles from the same values, leaving out the rating date and using a
    /// different order.
    /// </summary>
    private IReadOnlyList<FundDetailHoldingsMetricTile> BuildMetricTiles()
    {
        var tiles = new List<FundDetailHoldingsMetricTile>(6);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.TenureStar, TenureStarText);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.AnnualReturn, TenureReturnText);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.MaxDrawdown, TenureDrawdownText);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.Sharpe, TenureSharpeText);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.PeerPercentile, TenurePeerText);
        AddTile(tiles, FundDetailBottomInfoCopyPresenter.CompositeScore, TenureCompositeText);
        return tiles;
    }

    private static void AddRow(
        ICollection<FundDetailBottomInfoKvItem> rows,
        string label,
        string? value)
    {
        // Skips "---" as well as blank values, so a dash placeholder from upstream never becomes a
        // row.
        if (string.IsNullOrWhiteSpace(value) || value == "---")
        {
            return;
        }

        rows.Add(new FundDetailBottomInfoKvItem(label, value.Trim()));
    }

    private static void AddTile(
        ICollection<FundDetailHoldingsMetricTile> tiles,
        string label,
        string? value)
    {
        if (string.IsNullOrWhiteSpace(value) || value == "---")
        {
            return;
        }

        tiles.Add(new FundDetailHoldingsMetricTile(label, value.Trim()));
    }
}
