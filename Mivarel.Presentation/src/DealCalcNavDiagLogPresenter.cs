/*
 * Formats the NAV-miss diagnostic line under invariant culture, so nav always prints with a period
 * decimal separator.
 */
using System.Globalization;
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealCalcNavDiagLogPresenter
{
    public static string BuildMissLog(string? code, int asOf, bool ok, double nav)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"miss code={code} asOf={asOf} ok={ok} nav={nav}");
    }
}
