/*
 * Maps a column id to its minimum drag width.
 */
namespace Mivarel.Presentation;

/// <summary>账户表列拖动下限；名称/备注略放宽。</summary>
public static class AccountTableColumnMinWidthPresenter
{
    public const double Default = 48;
    public const double Name = 80;
    public const double Remark = 120;

    /// <summary>
    /// Matching is exact and case-sensitive, so null or unknown ids get Default (48).
    /// </summary>
    public static double Resolve(string? id) => id switch
    {
        "name" => Name,
        "remark" => Remark,
        _ => Default,
    };
}
