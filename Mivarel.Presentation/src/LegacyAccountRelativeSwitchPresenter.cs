/*
 * Handles previous/next account switching. Trimmed command text is matched against the
 * previous/next labels to get a step of -1 or +1. That step is then applied cyclically to an
 * ordered list of account ids, starting from the current default account. The copy class supplies
 * the labels and the three status texts, each formatted with the invariant culture.
 */
using Mivarel.Application.Ui;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Presenter-owned Chinese copy for 上/下账户 commands and status messages.
/// <para>
/// Presenter 负责的“上/下账户”命令及状态文案（中文）。
/// </para>
/// </summary>
public static class LegacyAccountRelativeSwitchCopyPresenter
{
    public static string PrevAccount => UiMessages.Get("LegacyAccountRelativeSwitchPrevAccount", "上一账户");

    public static string PrevAccountAlt => UiMessages.Get("LegacyAccountRelativeSwitchPrevAccountAlt", "上一个账户");

    public static string NextAccount => UiMessages.Get("LegacyAccountRelativeSwitchNextAccount", "下一账户");

    public static string NextAccountAlt => UiMessages.Get("LegacyAccountRelativeSwitchNextAccountAlt", "下一个账户");

    public static string FormatSuccess(string commandLabel, string accountName, int accountId)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LegacyAccountRelativeSwitchFormatSuccess", "{0}：已切换到 {1}（AccID={2}）"),
            commandLabel,
            accountName,
            accountId);

    public static string FormatSingleAccount(string commandLabel)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LegacyAccountRelativeSwitchFormatSingleAccount", "{0}：当前仅有一个本机账户，无需切换"),
            commandLabel);

    public static string FormatNoAccount(string commandLabel)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LegacyAccountRelativeSwitchFormatNoAccount", "{0}：尚无本机账户可切换"),
            commandLabel);
}

/// <summary>
/// Pure rules for legacy 上/下账户 relative switching and Chinese status copy.
/// <para>
/// 遗留“上/下账户”相对切换的纯规则及中文状态文案。
/// </para>
/// </summary>
public static class LegacyAccountRelativeSwitchPresenter
{
    /// <summary>
    /// The match is an exact, case-sensitive comparison of the trimmed text against both label
    /// variants.
    /// </summary>
    public static bool IsPreviousCommand(string? targetTab)
    {
        var normalized = (targetTab ?? string.Empty).Trim();
        return normalized == LegacyAccountRelativeSwitchCopyPresenter.PrevAccount
               || normalized == LegacyAccountRelativeSwitchCopyPresenter.PrevAccountAlt;
    }

    public static bool IsNextCommand(string? targetTab)
    {
        var normalized = (targetTab ?? string.Empty).Trim();
        return normalized == LegacyAccountRelativeSwitchCopyPresenter.NextAccount
               || normalized == LegacyAccountRelativeSwitchCopyPresenter.NextAccountAlt;
    }

    /// <summary>
    /// Any text that is not a previous command counts as next, including null or unrelated text.
    /// </summary>
    public static int ResolveDelta(string? targetTab)
    {
        if (IsPreviousCommand(targetTab))
            return -1;
        return 1;
    }

    public static int? ResolveTargetAccountId(
        IReadOnlyList<int> accountIdsOrdered,
        int currentDefaultAccountId,
        int delta)
    {
        // Returns null for a null or empty list, or a zero step, so a caller never indexes an
        // empty list.
        if (accountIdsOrdered is null || accountIdsOrdered.Count == 0 || delta == 0)
            return null;

        var index = -1;
        for (var i = 0; i < accountIdsOrdered.Count; i++)
        {
            if (accountIdsOrdered[i] == currentDefaultAccountId)
            {
                index = i;
                break;
            }
        }

        // If the current id is not in the list, the step starts from the first entry. For example,
        // with ids [5,7,9], current 3 and delta -1, the index becomes 0 and the target becomes 9.
        if (index < 0)
            index = 0;

        var n = accountIdsOrdered.Count;
        // The double modulo keeps the index in [0, n) for negative steps. For example, with index
        // 0, delta -1 and n = 3: -1 % 3 = -1, adding 3 gives 2, and 2 % 3 = 2. Steps larger than n
        // also wrap.
        var targetIndex = ((index + delta) % n + n) % n;
        var targetId = accountIdsOrdered[targetIndex];
        // A single-entry list such as [5] with current 5 lands back on itself and yields null.
        if (targetId == currentDefaultAccountId)
            return null;

        return targetId;
    }

    /// <summary>
    /// These builders pass straight through to the copy class so callers only depend on this type.
    /// </summary>
    public static string BuildSuccessMidStatus(string commandLabel, string accountName, int accountId)
        => LegacyAccountRelativeSwitchCopyPresenter.FormatSuccess(commandLabel, accountName, accountId);

    public static string BuildSingleAccountMidStatus(string commandLabel)
        => LegacyAccountRelativeSwitchCopyPresenter.FormatSingleAccount(commandLabel);

    public static string BuildNoAccountMidStatus(string commandLabel)
        => LegacyAccountRelativeSwitchCopyPresenter.FormatNoAccount(commandLabel);
}
