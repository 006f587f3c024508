/*
 * Generates a placeholder board row whose figures come from the index, code and name, not from
 * market data. Blank invest type or style falls back to a value chosen by index through the filter
 * presenter. A hash of index, code and name seeds the numbers; since HashCode.Combine is
 * randomized per process, they repeat only within one run. Open and spread drive a chain of
 * multiplied returns, ranks are seed slices reduced by a modulus, and everything is formatted into
 * strings plus sign flags.
 */
using System;

namespace Mivarel.Presentation;

public static class LegacyBoardPlaceholderRowPresenter
{
    public static LegacyBoardPlaceholderRow Build(
        int index,
        string code,
        string name,
        string tradeDay,
        string? investTypeOverride = null,
        string? investStyleOverride = null)
    {
        var investType = string.IsNullOrWhiteSpace(investTypeOverride)
            ? LegacyBoardFilterPresenter.ResolveFallbackInvestType(index)
            : investTypeOverride.Trim();
        var investStyle = string.IsNullOrWhiteSpace(investStyleOverride)
            ? LegacyBoardFilterPresenter.ResolveFallbackInvestStyle(index)
            : investStyleOverride.Trim();
        var seed = Math.Abs(HashCode.Combine(index, code, name));
        // The modulo keeps open between 0.72 and 3.67; index 1 gives 0.857, index 30 gives 0.72 +
        // 1.16 = 1.88.
        var open = 0.72d + (index * 0.137d % 2.95d);
        // The index part spans -0.0411 to 0.0411 and the seed part adds 0 to 0.0056.
        var spread = (index % 7 - 3) * 0.0137d + (seed % 9 * 0.0007d);
        var prevNav = Math.Max(0.2d, open - spread);
        // Example: open 0.857 and spread -0.0274 give prevNav 0.8844 and priceRise about -3.10%.
        var priceRise = spread / prevNav * 100d;
        // nav scales priceRise by 0.65 to 1.31 and subtracts 0, 0.41 or 0.82 chosen by seed.
        var nav = priceRise * (0.65d + index % 4 * 0.22d) - seed % 3 * 0.41d;
        // Every factor in this chain is above 1, so each later return keeps the sign of nav and
        // grows in size; r1m branches from r3 and r3m from r20.
        var r3 = nav * (1.8d + index % 3 * 0.26d);
        var r5 = r3 * (1.18d + index % 4 * 0.09d);
        var r10 = r5 * (1.22d + index % 3 * 0.07d);
        var r20 = r10 * (1.16d + index % 5 * 0.05d);
        var r1m = r3 * (1.06d + index % 4 * 0.05d);
        var r3m = r20 * (1.14d + index % 3 * 0.06d);
        var r6m = r3m * (1.11d + index % 4 * 0.04d);
        var ytd = r6m * (1.17d + index % 5 * 0.03d);
        var r1y = ytd * (1.28d + index % 4 * 0.06d);
        var positiveTypeTotal = LegacyBoardFilterPresenter.ResolveTypeTotal(investType);
        // Each type rank is a seed slice modulo the type total plus one, landing between 1 and
        // that total.
        var navRank = seed % positiveTypeTotal + 1;
        var overallNavRank = seed % 22533 + 1;
        // Dividing seed by a different prime per column gives each rank its own value from one
        // seed, with overall ranks reduced modulo 22533.
        var typePriceRank = seed / 7 % positiveTypeTotal + 1;
        var overallPriceRank = seed / 11 % 22533 + 1;
        var typeR3Rank = seed / 13 % positiveTypeTotal + 1;
        var overallR3Rank = seed / 17 % 22533 + 1;
        var typeR5Rank = seed / 19 % positiveTypeTotal + 1;
        var overallR5Rank = seed / 23 % 22533 + 1;
        var typeR10Rank = seed / 29 % positiveTypeTotal + 1;
        var overallR10Rank = seed / 31 % 22533 + 1;
        var typeR20Rank = seed / 37 % positiveTypeTotal + 1;
        var overallR20Rank = seed / 41 % 22533 + 1;
        var typeR1mRank = seed / 43 % positiveTypeTotal + 1;
        var overallR1mRank = seed / 47 % 22533 + 1;
        var typeR3mRank = seed / 53 % positiveTypeTotal + 1;
        var overallR3mRank = seed / 59 % 22533 + 1;
        var typeR6mRank = seed / 61 % positiveTypeTotal + 1;
        var overallR6mRank = seed / 67 % 22533 + 1;
        var typeYtdRank = seed / 71 % positiveTypeTotal + 1;
        var overallYtdRank = seed / 73 % 22533 + 1;
        var typeR1yRank = seed / 79 % positiveTypeTotal + 1;
        var overallR1yRank = seed / 83 % 22533 + 1;
        // Arguments follow the record's positional order: the first block uses open and the second
        // prevNav, each second value raised by index % 5 * 0.0412. Ranks pad to four digits, so 37
        // prints as 0037/total, and number formats follow the current culture. The trailing flags
        // mark non-negative spread and returns.
        return new LegacyBoardPlaceholderRow(
            index.ToString(),
            code,
            name,
            LegacyBoardFilterPresenter.ResolveDisplayInvestType(investType, investStyle),
            investType,
            investStyle,
            LegacyBoardStatusTextPresenter.FormatDateCompact(tradeDay),
            open.ToString("0.0000"),
            (open + index % 5 * 0.0412d).ToString("0.0000"),
            spread.ToString("0.0000"),
            $"{priceRise:0.00}%",
            true,
            $"{navRank:0000}/{positiveTypeTotal}",
            $"{overallNavRank:0000}/22533",
            LegacyBoardStatusTextPresenter.FormatDateCompact(tradeDay),
            prevNav.ToString("0.0000"),
            (prevNav + index % 5 * 0.0412d).ToString("0.0000"),
            $"{nav:0.00}%",
            $"{typePriceRank:0000}/{positiveTypeTotal}",
            $"{overallPriceRank:0000}/22533",
            $"{r3:0.00}%",
            $"{typeR3Rank:0000}/{positiveTypeTotal}",
            $"{overallR3Rank:0000}/22533",
            $"{r5:0.00}%",
            $"{typeR5Rank:0000}/{positiveTypeTotal}",
            $"{overallR5Rank:0000}/22533",
            $"{r10:0.00}%",
            $"{typeR10Rank:0000}/{positiveTypeTotal}",
            $"{overallR10Rank:0000}/22533",
            $"{r20:0.00}%",
            $"{typeR20Rank:0000}/{positiveTypeTotal}",
            $"{overallR20Rank:0000}/22533",
            $"{r1m:0.00}%",
            $"{typeR1mRank:0000}/{positiveTypeTotal}",
            $"{overallR1mRank:0000}/22533",
            $"{r3m:0.00}%",
            $"{typeR3mRank:0000}/{positiveTypeTotal}",
            $"{overallR3mRank:0000}/22533",
            $"{r6m:0.00}%",
            $"{typeR6mRank:0000}/{positiveTypeTotal}",
            $"{overallR6mRank:0000}/22533",
            $"{ytd:0.00}%",
            $"{typeYtdRank:0000}/{positiveTypeTotal}",
            $"{overallYtdRank:0000}/22533",
            $"{r1y:0.00}%",
            $"{typeR1yRank:0000}/{positiveTypeTotal}",
            $"{overallR1yRank:0000}/22533",
            spread >= 0,
            nav >= 0,
            r3 >= 0,
            r5 >= 0,
            r10 >= 0,
            r20 >= 0,
            r1m >= 0,
            r3m >= 0,
            r6m >= 0,
            ytd >= 0,
            r1y >= 0);
    }
}
