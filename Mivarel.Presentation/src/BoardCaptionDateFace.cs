namespace Mivarel.Presentation;

/// <summary>
/// 盘面表头显示的日期口径：最新净值日 / 货币日 / 估值日。
/// </summary>
public enum BoardCaptionDateFace
{
    Latest,
    Money,
    GuZhi
}
