/*
 * Decides which deal-type codes the grid may add, edit or delete; all three checks share
 * IsSupported, and unknown codes get an explanatory message.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 成交码矩阵（<c>dealType</c>）对「已知/可编辑」的收敛；与 <see cref="LegacyDealTypeLabelPresenter"/> 文案是否非空 **分离**。
/// 未知码（矩阵外）只读。
/// </summary>
public static class AccountDealTypeCapabilityPresenter
{
    /// <summary>已知成交码（12 个）。</summary>
    public static readonly int[] KnownDealTypes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 51, 52 };

    /// <summary>
    /// 'and' binds tighter than 'or', so this accepts 1 through 10 plus 51 and 52, while 11 or 50
    /// returns false. KnownDealTypes lists the same twelve codes.
    /// </summary>
    public static bool IsSupported(int dealType) =>
        dealType is >= 1 and <= 10 or 51 or 52;

    public static bool CanStartNewEntry(int dealType) => IsSupported(dealType);

    public static bool CanEdit(int dealType) => IsSupported(dealType);

    public static bool CanDelete(int dealType) => IsSupported(dealType);

    public static string FormatUnsupportedReason(int dealType)
    {
        var label = LegacyDealTypeLabelPresenter.ToLabel(dealType);
        return $"未知成交类型「{label}」（码={dealType}），无法录入/编辑/删除。请核对账户数据源。";
    }
}
