/*
 * Supplies the overlay and coordinate-toggle texts. Each property calls UiMessages.Get on every
 * read, with a message key and a Chinese fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 走势工具栏叠加/坐标切换按钮的用户可见文案与无障碍名称的单一来源。
/// </summary>
public static class FundDetailTrendToolIconCopyPresenter
{
    public static string Splice => UiMessages.Get("FundDetailTrendToolIconSplice", "叠加");

    public static string ValueCoordinate => UiMessages.Get("FundDetailTrendToolIconValueCoordinate", "值坐标");

    public static string PercentCoordinate => UiMessages.Get("FundDetailTrendToolIconPercentCoordinate", "百分比坐标");
}
