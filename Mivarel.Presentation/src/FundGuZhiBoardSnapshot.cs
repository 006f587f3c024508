/*
 * Defines the data a fund valuation board shows: one snapshot record with header and hint texts,
 * data version, date and time, rows and optional category tabs, plus one row record per fund.
 * Static factories build row-less snapshots that carry only a hint from
 * FundGuZhiBoardSnapshotCopyPresenter.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Each row pairs preformatted display texts with nullable decimal sort keys, so rows can be
/// ordered by estimated change or deviation without parsing text.
/// </summary>
public sealed record FundGuZhiBoardRow(
    int Index,
    string FundCode,
    string FundName,
    string InvestType,
    string InvestStyle,
    string GuZhiDateText,
    string RefNavText,
    string EstimatedNavText,
    string EstimatedChangeText,
    string EstimatedChangePctText,
    string ActualNavText,
    string ActualChangeText,
    string ActualChangePctText,
    string DeviationPctText,
    string SetupDateText,
    string CompanyNameText,
    bool IsEstimatedRiseUp,
    decimal? EstimatedChangePctSortKey,
    decimal? DeviationPctSortKey,
    string BoardTabKey,
    string BoardThemeKey);

public sealed record FundGuZhiBoardSnapshot(
    string HeaderText,
    string HintText,
    string DataVer,
    int GuZhiDate,
    string GuZhiTime,
    IReadOnlyList<FundGuZhiBoardRow> Rows,
    IReadOnlyList<GuZhiBoardTabDefinition>? CategoryTabs = null)
{
    /// <summary>
    /// Every empty snapshot has blank header and time, the fixed all-zero DataVer string, GuZhiDate
    /// 0, no rows and null CategoryTabs.
    /// </summary>
    public static FundGuZhiBoardSnapshot Empty(string hint) =>
        new(string.Empty, hint, "00000000000000", 0, string.Empty, Array.Empty<FundGuZhiBoardRow>(), null);

    public static FundGuZhiBoardSnapshot LoginRequired() =>
        Empty(FundGuZhiBoardSnapshotCopyPresenter.LoginRequired);

    /// <summary>
    /// A null, empty or whitespace detail selects the default failure text; any other detail goes
    /// into the formatted failure message.
    /// </summary>
    public static FundGuZhiBoardSnapshot FetchFailed(string detail) =>
        Empty(string.IsNullOrWhiteSpace(detail)
            ? FundGuZhiBoardSnapshotCopyPresenter.FetchFailedDefault
            : FundGuZhiBoardSnapshotCopyPresenter.FormatFetchFailed(detail));

    public static FundGuZhiBoardSnapshot NoSnapshotYet() =>
        Empty(FundGuZhiBoardSnapshotCopyPresenter.NoSnapshotYet);
}
