/*
 * Two main-chart modes; Minute is 0 and so the default.
 */
namespace Mivarel.Presentation;

/// <summary>主图模式：分时（分钟）或日线。</summary>
public enum IndexMarketChartMode
{
    Minute,
    Daily
}
