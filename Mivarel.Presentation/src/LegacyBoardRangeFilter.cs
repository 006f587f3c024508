namespace Mivarel.Presentation;

/// <summary>
/// 盘面按日涨跌过滤：全部 / 只看涨 / 只看跌。
/// </summary>
public enum LegacyBoardRangeFilter
{
    All,
    RiseOnly,
    FallOnly
}
