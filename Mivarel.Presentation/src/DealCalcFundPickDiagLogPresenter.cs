/*
 * Formats the fund-pick binding diagnostic line with the entry count, seed text and hit count,
 * under invariant culture.
 */
using System.Globalization;
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealCalcFundPickDiagLogPresenter
{
    public static string BuildBindLog(int entries, string seed, int hits)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"bind entries={entries} seed={seed} hits={hits}");
    }
}
