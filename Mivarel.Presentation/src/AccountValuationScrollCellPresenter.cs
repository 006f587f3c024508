/*
 * Maps a valuation history row and a column id to display text. It passes the row's preformatted
 * strings through, formats the share count, and shows "---" for a blank date or time and for any
 * unrecognised id.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 估值成交反算历史网格的只读展示单元。
/// 日期/时间为空或未知列统一显示「---」。
/// </summary>
public static class AccountValuationScrollCellPresenter
{
    /// <summary>按 <paramref name="id"/> 解析显示文本（只读派生）。</summary>
    public static string ResolveText(AccountValuationRow row, string id)
    {
        // Ids match case-sensitively. For the share count, "0.####" keeps at most four decimals
        // and drops trailing zeros: 12.5 renders as "12.5" and 3 as "3".
        return id switch
        {
            "qty" => row.Share.ToString("0.####"),
            "date" => string.IsNullOrWhiteSpace(row.GuZhiDateText) ? "---" : row.GuZhiDateText,
            "time" => string.IsNullOrWhiteSpace(row.GuZhiTimeText) ? "---" : row.GuZhiTimeText,
            "est_nav" => row.EstimatedNavText,
            "est_chg" => row.EstimatedChangePctText,
            "est_pl" => row.EstimatedPnLText,
            "act_nav" => row.ActualNavText,
            "act_chg" => row.ActualChangePctText,
            "act_pl" => row.ActualPnLText,
            "deviation" => row.DeviationPctText,
            _ => "---",
        };
    }
}
