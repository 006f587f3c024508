/*
 * Four kinds numbered 0 to 3, with None as the default.
 */
namespace Mivarel.Presentation;

/// <summary>由趋势信号读出的图形结构情景。</summary>
public enum ChartScenarioKind
{
    None,
    DownChannel,
    BrokenWatch,
    HoldSupport
}
