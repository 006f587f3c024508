/*
 * Checks exact, case-sensitive ordinal equality of current against expected; a null current never
 * matches.
 */
using System;

namespace Mivarel.Presentation;

public static class AccountDiagnosisPaneVisibilityPresenter
{
    public static bool IsActive(string? current, string expected) =>
        string.Equals(current, expected, StringComparison.Ordinal);
}
