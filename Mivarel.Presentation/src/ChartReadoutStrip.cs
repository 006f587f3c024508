/*
 * Immutable readout data for one chart: labels, advice, a list of lights, a scenario and optional
 * notes. Each Has* flag reports whether its text is non-blank, so callers can skip empty parts.
 */
namespace Mivarel.Presentation;

using System.Collections.Generic;

public sealed record ChartReadoutStrip(
    string StructureLabel,
    string ActionAdvice,
    IReadOnlyList<ChartReadoutLight> Lights,
    ChartScenarioKind Scenario,
    string ScenarioCaption,
    string NearLineLabel = "近端结构",
    string FarLineLabel = "远端支撑",
    string EventDateText = "",
    int? DaysInState = null,
    string QuantVerdict = "",
    string ThemeNote = "",
    string ThemeFrameNote = "",
    string StatsDateText = "")
{
    public bool StructureBroken { get; init; }

    /// <summary>
    /// Shared default with no lights, no scenario and blank advice. The other optional texts keep
    /// their empty defaults, so every Has* flag reads false.
    /// </summary>
    public static ChartReadoutStrip Empty { get; } = new(
        StructureLabel: MarketTrendBoardPresenter.NoStructureHintText,
        ActionAdvice: string.Empty,
        Lights: Array.Empty<ChartReadoutLight>(),
        Scenario: ChartScenarioKind.None,
        ScenarioCaption: string.Empty,
        NearLineLabel: "近端结构",
        FarLineLabel: "远端支撑",
        EventDateText: "",
        DaysInState: null,
        QuantVerdict: string.Empty);

    public bool HasAction => !string.IsNullOrWhiteSpace(ActionAdvice);

    /// <summary>
    /// Both conditions must hold: a kind other than None with a blank caption still reports false.
    /// </summary>
    public bool HasScenario => Scenario != ChartScenarioKind.None && !string.IsNullOrWhiteSpace(ScenarioCaption);

    public bool HasQuantVerdict => !string.IsNullOrWhiteSpace(QuantVerdict);

    /// <summary>主题 K 线底部独立♦note（效用差/样本量/紫虚线开关）。</summary>
    public bool HasThemeNote => !string.IsNullOrWhiteSpace(ThemeNote);

    /// <summary>主题 K 线横轴下方框架说明（PDF ThemeNote），含长 MA 窗口数字。</summary>
    public bool HasThemeFrameNote => !string.IsNullOrWhiteSpace(ThemeFrameNote);

    /// <summary>因子统计切片日（= tape 末日 = 开仓/建议锚点）。</summary>
    public bool HasStatsDate => !string.IsNullOrWhiteSpace(StatsDateText);
}
