/*
 * Recognises typed keypad commands for listed or index browsing by matching either the localized
 * labels or the aliases cn and zs.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Detects 雪球Tab's web 场内/指数 commands typed into the keypad query box.</summary>
public static class FundKeypadTabCommand
{
    public static bool TryResolve(string? query, out FundKeypadKind kind)
    {
        // Kind defaults to Fund so callers still get a defined value when false is returned. The
        // query is trimmed and compared case-insensitively.
        kind = FundKeypadKind.Fund;
        if (string.IsNullOrWhiteSpace(query))
            return false;

        var q = query.Trim();
        if (q.Equals(FundKeypadTabCommandCopyPresenter.Listed, StringComparison.OrdinalIgnoreCase)
            || q.Equals("cn", StringComparison.OrdinalIgnoreCase))
        {
            kind = FundKeypadKind.Listed;
            return true;
        }

        if (q.Equals(FundKeypadTabCommandCopyPresenter.Index, StringComparison.OrdinalIgnoreCase)
            || q.Equals("zs", StringComparison.OrdinalIgnoreCase))
        {
            kind = FundKeypadKind.Index;
            return true;
        }

        return false;
    }
}
