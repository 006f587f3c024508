/*
 * Immutable records that carry display-ready market data: trend rows, breadth counts, peak-watch
 * entries, theme-lead assessments and chart readout lights. Rows keep numeric sort keys next to
 * their formatted text, so they can be ordered without parsing strings.
 */
namespace Mivarel.Presentation;

public sealed record MarketTrendRow(
    string Code,
    string Name,
    string ChangePctText,
    AccountOverviewValueTone ChangeTone,
    string StanceText,
    string SignalNoteText,
    decimal ChangeSortKey,
    int StanceSortKey,
    string StructureBadgeText = "");

public sealed record MarketTrendBreadthSummary(
    int BullishCount,
    int BearishCount,
    int OtherCount,
    string Label,
    string Hint)
{
    public static MarketTrendBreadthSummary Empty { get; } = new(0, 0, 0, string.Empty, string.Empty);

    /// <summary>
    /// True only when the counts sum above zero and the label is non-blank; counts 3, 0, 0 with a
    /// blank label give false.
    /// </summary>
    public bool HasData => BullishCount + BearishCount + OtherCount > 0 && !string.IsNullOrWhiteSpace(Label);
}

public sealed record MarketTrendPeakWatchEntry(
    string Code,
    string Name);

public sealed record ThemeLeadAssessment(
    ThemeLeadState State,
    string ThemeName,
    string VaneName,
    string LightText,
    string ThemeNote,
    string FrameNote,
    int RelativeStanceDelta)
{
    /// <summary>
    /// Shared default whose notes are empty, so HasThemeNote and HasFrameNote are both false for
    /// it.
    /// </summary>
    public static ThemeLeadAssessment Unknown { get; } = new(
        ThemeLeadState.Unknown,
        "成长风向",
        "科创",
        "主线观察中",
        string.Empty,
        string.Empty,
        RelativeStanceDelta: 0);

    public bool HasThemeNote => !string.IsNullOrWhiteSpace(ThemeNote);

    public bool HasFrameNote => !string.IsNullOrWhiteSpace(FrameNote);
}

public sealed record ChartReadoutLight(string Title, string Value, ChartReadoutLightTone Tone);
