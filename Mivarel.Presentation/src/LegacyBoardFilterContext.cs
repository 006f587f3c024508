namespace Mivarel.Presentation;

/// <summary>
/// 过滤所处的盘面：普通盘面或货币净值盘面。
/// </summary>
public enum LegacyBoardFilterContext
{
    Normal,
    MoneyNav
}
