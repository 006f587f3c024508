/*
 * Holds the display data for an account overview screen and the mutable refresh bookkeeping kept
 * alongside it. AccountOverviewState is a get-only snapshot of preformatted texts, metric rows,
 * period rows and allocation slices; its trailing optional lists and texts fall back to empty
 * values, so readers need no null checks for them. AccountOverviewUiState keeps the refresh flags,
 * the last tick and the hint and status texts that change between refreshes, and Clear returns all
 * of these to their starting values.
 */
namespace Mivarel.Presentation;

public sealed class AccountOverviewState
{
    public AccountOverviewState(
        string accountNameText,
        string statDateText,
        string hintText,
        bool isRefreshInProgress,
        string refreshStatusText,
        string heroTotalAssetText,
        string heroDayProfitText,
        string heroDayRateText,
        AccountOverviewValueTone heroDayTone,
        IReadOnlyList<AccountOverviewMetricRow> assetRows,
        IReadOnlyList<AccountOverviewMetricRow> dailyCurrentRows,
        IReadOnlyList<AccountOverviewMetricRow> dailyPreviousRows,
        IReadOnlyList<AccountOverviewPeriodRow> periodRows,
        IReadOnlyList<AccountOverviewAllocationSlice> allocationSlices,
        IReadOnlyList<AccountOverviewAllocationSlice>? typeAllocationSlices = null,
        IReadOnlyList<AccountOverviewAllocationSlice>? configAllocationSlices = null,
        string? equityRangeText = null,
        string? coverageHintText = null,
        string? concentrationNoteText = null)
    {
        AccountNameText = accountNameText;
        StatDateText = statDateText;
        HintText = hintText;
        IsRefreshInProgress = isRefreshInProgress;
        RefreshStatusText = refreshStatusText;
        HeroTotalAssetText = heroTotalAssetText;
        HeroDayProfitText = heroDayProfitText;
        HeroDayRateText = heroDayRateText;
        HeroDayTone = heroDayTone;
        AssetRows = assetRows;
        DailyCurrentRows = dailyCurrentRows;
        DailyPreviousRows = dailyPreviousRows;
        PeriodRows = periodRows;
        AllocationSlices = allocationSlices;
        // Only the optional parameters are normalized here; the required lists and strings are
        // stored exactly as passed, so a null given to one of them stays null.
        TypeAllocationSlices = typeAllocationSlices ?? [];
        ConfigAllocationSlices = configAllocationSlices ?? [];
        EquityRangeText = equityRangeText ?? string.Empty;
        CoverageHintText = coverageHintText ?? string.Empty;
        ConcentrationNoteText = concentrationNoteText ?? string.Empty;
    }

    public string AccountNameText { get; }
    public string StatDateText { get; }
    public string HintText { get; }
    public bool IsRefreshInProgress { get; }
    public string RefreshStatusText { get; }
    public string HeroTotalAssetText { get; }
    public string HeroDayProfitText { get; }
    public string HeroDayRateText { get; }
    public AccountOverviewValueTone HeroDayTone { get; }
    public IReadOnlyList<AccountOverviewMetricRow> AssetRows { get; }
    public IReadOnlyList<AccountOverviewMetricRow> DailyCurrentRows { get; }
    public IReadOnlyList<AccountOverviewMetricRow> DailyPreviousRows { get; }
    public IReadOnlyList<AccountOverviewPeriodRow> PeriodRows { get; }
    public IReadOnlyList<AccountOverviewAllocationSlice> AllocationSlices { get; }
    public IReadOnlyList<AccountOverviewAllocationSlice> TypeAllocationSlices { get; }
    public IReadOnlyList<AccountOverviewAllocationSlice> ConfigAllocationSlices { get; }
    public string EquityRangeText { get; }
    public string CoverageHintText { get; }
    public string ConcentrationNoteText { get; }
}

public sealed record AccountOverviewMetricRow(
    string Label,
    string ValueText,
    AccountOverviewValueTone Tone);

public sealed record AccountOverviewPeriodRow(
    string Label,
    string ProfitText,
    string RateText,
    AccountOverviewValueTone Tone);

public sealed record AccountOverviewAllocationSlice(
    string Name,
    string PercentText,
    double Weight,
    string ColorHex);

/// <summary>
/// The property initializers and ResetTexts read the same two default sources, so a fresh instance
/// and a reset one show the same hint and status text.
/// </summary>
public sealed class AccountOverviewUiState
{
    public string HintText { get; set; } = MainWindowChromeCopyPresenter.OverviewHintDefault;

    public string RefreshStatusText { get; set; } = AccountRefreshStatusPresenter.BuildInitial();

    public bool RefreshInProgress { get; set; }

    /// <summary>
    /// This flag is set apart from RefreshInProgress; nothing in this class ties the two together,
    /// and Clear lowers both.
    /// </summary>
    public bool RefreshRestartRequested { get; set; }

    /// <summary>
    /// Clear sets this to zero, the same value a new instance starts with.
    /// </summary>
    public long LastRefreshTick { get; set; }

    /// <summary>
    /// Restores only the two texts; the refresh flags and LastRefreshTick are left untouched,
    /// unlike Clear.
    /// </summary>
    public void ResetTexts()
    {
        HintText = MainWindowChromeCopyPresenter.OverviewHintDefault;
        // BuildInitial is called again on each reset rather than reusing a stored value, so the
        // text is whatever it returns at that moment.
        RefreshStatusText = AccountRefreshStatusPresenter.BuildInitial();
    }

    public void Clear()
    {
        RefreshInProgress = false;
        RefreshRestartRequested = false;
        LastRefreshTick = 0;
        // The texts are reset last, after the flags and tick, through the same method callers use
        // for a text-only reset.
        ResetTexts();
    }
}
