/*
 * Decides whether a failed read of the NAV board data packages should degrade the side panel
 * instead of failing it, so local holdings stay visible. Exception checks delegate to
 * NavBinReadFailureRepairPresenter.TryResolveRelativePath: a non-blank path marks a read failure
 * and names the package to re-fetch. Plain-text reasons are matched by package-name substrings
 * instead.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 侧栏账户资产：净值看板包（board / names）读盘失败时降级展示，禁止整页报错吃掉本机 holdings.v2。
/// </summary>
public static class AccountAssetsNavBinDegradePresenter
{
    /// <summary>
    /// 数据包缺失或读盘失败时的侧栏可见降级文案。
    /// </summary>
    public const string DegradedHint =
       "净值看板包缺失或读盘失败，已保留本机持仓；涨幅可能暂缺，正在尝试修复。";

    public static bool IsNavBinReadFailure(Exception exception)
       => !string.IsNullOrWhiteSpace(NavBinReadFailureRepairPresenter.TryResolveRelativePath(exception, null));

    /// <summary>
    /// 解析读盘失败对应的数据包相对路径，供后台补拉。
    /// </summary>
    public static string? ResolveRepairRelativePath(Exception exception)
       => NavBinReadFailureRepairPresenter.TryResolveRelativePath(exception, null);

    /// <summary>
    /// 读盘失败时是否保留本机持仓。
    /// </summary>
    public static bool ShouldPreserveLegacyOnFailure(Exception exception)
       => IsNavBinReadFailure(exception);

    public static bool ShouldPreserveLegacyOnFailureReason(string? reason)
    {
        if (string.IsNullOrWhiteSpace(reason)) return false;
        // Matching is a case-insensitive substring test, so a reason containing "BOARD.LATEST.BIN"
        // counts, and so does any text that mentions "navbin".
        return reason.Contains("board.latest.bin", StringComparison.OrdinalIgnoreCase)
            || reason.Contains("board.money.bin", StringComparison.OrdinalIgnoreCase)
            || reason.Contains("names.bin", StringComparison.OrdinalIgnoreCase)
            || reason.Contains("navbin", StringComparison.OrdinalIgnoreCase);
    }
}
