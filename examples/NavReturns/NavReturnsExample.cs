// Example: plays the desktop client's shell at start (its window shell is not in this code).
using System.Globalization;
using Mivarel.Application.NavStore;
using Mivarel.Application.OfflinePack;
using Mivarel.Presentation;

namespace Mivarel.Examples.NavReturns;

/// <summary>
/// 与外壳启动时一样：解析 NAV 数据根 → 读取 active 版本 → 在已安装的 hist 二进制上按日计算某基金的区间收益。
/// </summary>
public static class NavReturnsExample
{
    public static int Run(string[] args, string baseDirectory, string localAppData, TextWriter output)
    {
        if (args.Length != 2
            || !int.TryParse(args[1], NumberStyles.None, CultureInfo.InvariantCulture, out var asOfYmd))
        {
            output.WriteLine("usage: NavReturns <fund code> <as-of yyyyMMdd>");
            return 2;
        }

        var code = args[0].Trim();
        var dataRoot = AppLocalDataPathPresenter.ResolveNavDataRoot(baseDirectory, localAppData, File.Exists);
        var activeVersion = OfflinePackActiveVersionReader.TryReadNavBinActive(dataRoot);
        output.WriteLine($"data root: {dataRoot}");
        if (string.IsNullOrWhiteSpace(activeVersion))
        {
            output.WriteLine("no active data version (install the base data first)");
            return 1;
        }

        output.WriteLine($"active version: {activeVersion}");
        var historyRoot = Path.Combine(dataRoot, "versions", activeVersion, "hist");
        var router = new Fnv1aNavShardRouter(64);

        // The shell knows the fund's kind from the board; here the NAV file is tried first, then the money file.
        var navPath = NavHistAsOfLookup.ResolveNavHistPath(historyRoot, router, code);
        var moneyPath = NavHistAsOfLookup.ResolveMoneyHistPath(historyRoot, router, code);
        var returns = NavHistAsOfLookup.TryComputeNavPeriodReturns(navPath, asOfYmd);
        var isMoney = false;
        if (returns is null)
        {
            returns = NavHistAsOfLookup.TryComputeMoneyPeriodReturns(moneyPath, asOfYmd);
            isMoney = returns is not null;
        }

        if (returns is null)
        {
            // The library gives null for a missing file and for a file without a record on that day alike.
            output.WriteLine($"{code}: no history as of {asOfYmd} (NavHistAsOfLookup gives no returns from {navPath} or {moneyPath})");
            return 1;
        }

        output.WriteLine(isMoney
            ? $"{code} as of {asOfYmd}, money fund: change of the 7-day annualised yield (percentage points)"
            : $"{code} as of {asOfYmd}: period returns");
        foreach (var (name, value) in Periods(returns))
        {
            var text = value is not { } v ? "--"
                : isMoney ? v.ToString("+0.000;-0.000;0.000", CultureInfo.InvariantCulture)
                : (v * 100m).ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture) + "%";
            output.WriteLine($"  {name,-15}{text}");
        }

        return 0;
    }

    private static IEnumerable<(string Name, decimal? Value)> Periods(NavHistPeriodReturns r) =>
    [
        (nameof(r.Week), r.Week),
        (nameof(r.Month), r.Month),
        (nameof(r.Quarter), r.Quarter),
        (nameof(r.HalfYear), r.HalfYear),
        (nameof(r.Year), r.Year),
        (nameof(r.ThisYear), r.ThisYear),
        (nameof(r.TwoYear), r.TwoYear),
        (nameof(r.ThreeYear), r.ThreeYear),
        (nameof(r.FiveYear), r.FiveYear),
        (nameof(r.SinceInception), r.SinceInception),
    ];
}
