/*
 * Builds the tooltip lines for the holding-quantity annualized column, using the copy presenter
 * for the wording, and joins them into one tooltip string. There are up to two lines: an
 * auto-carry share increase, added only when the delta is positive, and the annualized rate, added
 * only when it is present.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 持有份额年化列 hover 提示行（纯函数，可单测）。
/// </summary>
public static class AccountHoldingsAutoCarryTipPresenter
{
    public static IReadOnlyList<string> BuildParts(
        decimal autoCarryDelta,
        string? updatedAt,
        decimal? moneyAnnualizedPct)
    {
        var parts = new List<string>(2);
        if (autoCarryDelta > 0m)
        {
            // A blank updatedAt falls back to the generic latest-NAV-date label; otherwise it is
            // trimmed.
            var when = string.IsNullOrWhiteSpace(updatedAt)
                ? AccountHoldingsAutoCarryTipCopyPresenter.FallbackNavDate
                : updatedAt.Trim();
            parts.Add(AccountHoldingsAutoCarryTipCopyPresenter.FormatAutoCarry(autoCarryDelta, when));
        }

        if (moneyAnnualizedPct is { } annualized)
        {
            parts.Add(AccountHoldingsAutoCarryTipCopyPresenter.FormatAnnualized(annualized));
        }

        return parts;
    }

    public static string? JoinTip(IReadOnlyList<string>? parts)
    {
        // A null or empty list gives null rather than an empty string, so the caller can tell that
        // there is no tooltip.
        if (parts == null || parts.Count <= 0)
        {
            return null;
        }

        return string.Join("\n", parts);
    }
}
