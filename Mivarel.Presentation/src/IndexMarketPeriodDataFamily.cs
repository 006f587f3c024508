/*
 * Two data families; MinuteSource is 0 and so the default.
 */
namespace Mivarel.Presentation;

/// <summary>周期所需的数据族：分钟数据或日线数据。</summary>
public enum IndexMarketPeriodDataFamily
{
    MinuteSource,
    DailySource
}
