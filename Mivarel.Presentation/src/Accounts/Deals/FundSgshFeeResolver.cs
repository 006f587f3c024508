/*
 * Resolves a fund's subscription, purchase or redemption fee by choosing, from a table of fee
 * rows, the row whose amount or holding-period tier fits the request and reading its rate. Each
 * public resolver returns a zero percentage for money funds and null for a missing or empty table.
 * Otherwise it filters rows by trimmed fee type, matches a tier and hands the row to ParseRateRow.
 * Tiers come from a row's numeric bounds when present and otherwise from its tier text, parsed
 * into the two range structs.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation.Accounts.Deals;

public static class FundSgshFeeResolver
{
    /// <summary>
    /// Subscription rows are matched by amount and keep whatever timing their own ChargeMode
    /// implies, since no preference is passed on.
    /// </summary>
    public static FundSgshResolvedFee? ResolveSubscribe(FundSgshTable? table, double amount, bool isMoneyFund)
    {
        if (isMoneyFund)
        {
            return ZeroPercent();
        }

        if (table is null || table.Items.Count == 0)
        {
            return null;
        }

        var candidates = table.Items.Where(r => IsFeeType(r, "认购"));
        var matched = MatchAmountTier(candidates, amount);
        return matched is null ? null : ParseRateRow(matched, null);
    }

    public static FundSgshResolvedFee? ResolvePurchase(FundSgshTable? table, double amount, DealChargeTiming chargeTiming, bool isMoneyFund)
    {
        if (isMoneyFund)
        {
            return ZeroPercent();
        }

        if (table is null || table.Items.Count == 0)
        {
            return null;
        }

        // Rows with a blank ChargeMode serve both timings; others must mention the requested
        // front-end or back-end text, and the caller's timing is stamped on the result.
        var modeText = chargeTiming == DealChargeTiming.BackEnd ? "后端" : "前端";
        var candidates = table.Items
            .Where(r => IsFeeType(r, "申购"))
            .Where(r => string.IsNullOrWhiteSpace(r.ChargeMode) || r.ChargeMode.Contains(modeText, StringComparison.Ordinal));

        var matched = MatchAmountTier(candidates, amount);
        return matched is null ? null : ParseRateRow(matched, chargeTiming);
    }

    public static FundSgshResolvedFee? ResolveRedeem(FundSgshTable? table, int holdingDays, bool isMoneyFund)
    {
        if (isMoneyFund)
        {
            return ZeroPercent();
        }

        if (table is null || table.Items.Count == 0)
        {
            return null;
        }

        // Redemption rows are matched on holding days rather than amount, and the result is always
        // reported as front-end.
        var candidates = table.Items.Where(r => IsFeeType(r, "赎回"));
        var matched = MatchHoldingTier(candidates, holdingDays);
        return matched is null ? null : ParseRateRow(matched, DealChargeTiming.FrontEnd);
    }

    public static FundSgshResolvedFee? ParseRateText(string? rateText)
    {
        if (string.IsNullOrWhiteSpace(rateText))
        {
            return null;
        }

        // Full-width percent signs are normalised so the check below sees one form; timing is
        // always FrontEnd here and ParseRateRow overrides it.
        var text = rateText.Trim().Replace("％", "%", StringComparison.Ordinal);

        // A percent sign is checked before the currency markers, and the first number becomes the
        // rate, so "1.50%" yields 1.5 as a percentage.
        if (text.Contains('%', StringComparison.Ordinal))
        {
            if (!TryExtractNumber(text, out var pct))
            {
                return null;
            }

            return new FundSgshResolvedFee(pct, DealFeeRateMode.Percentage, DealChargeTiming.FrontEnd);
        }

        // Text naming yuan or a per-transaction charge is a fixed amount from its first number,
        // e.g. "1000元/笔" gives 1000.
        if (text.Contains('元', StringComparison.Ordinal) ||
            text.Contains("/笔", StringComparison.Ordinal))
        {
            if (!TryExtractNumber(text, out var amount))
            {
                return null;
            }

            return new FundSgshResolvedFee(amount, DealFeeRateMode.FixedAmount, DealChargeTiming.FrontEnd);
        }

        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var plain))
        {
            // 裸数字按费率百分数处理。
            return new FundSgshResolvedFee(plain, DealFeeRateMode.Percentage, DealChargeTiming.FrontEnd);
        }

        return null;
    }

    private static FundSgshResolvedFee? ParseRateRow(FundSgshRecord row, DealChargeTiming? preferChargeMode)
    {
        // An explicit timing from the caller wins; otherwise a ChargeMode mentioning back-end
        // gives BackEnd and anything else FrontEnd.
        var mode = preferChargeMode
                   ?? (row.ChargeMode.Contains("后端", StringComparison.Ordinal)
                       ? DealChargeTiming.BackEnd
                       : DealChargeTiming.FrontEnd);

        // Structured FeeKind and FeeValue take priority over RateText when the kind is present and
        // not "unknown" and a value exists; "fixed" means a fixed amount, any other kind a
        // percentage.
        if (!string.IsNullOrWhiteSpace(row.FeeKind) &&
            !string.Equals(row.FeeKind, "unknown", StringComparison.OrdinalIgnoreCase) &&
            row.FeeValue.HasValue)
        {
            var rateMode = string.Equals(row.FeeKind, "fixed", StringComparison.OrdinalIgnoreCase)
                ? DealFeeRateMode.FixedAmount
                : DealFeeRateMode.Percentage;
            return new FundSgshResolvedFee(row.FeeValue.Value, rateMode, mode);
        }

        var parsed = ParseRateText(row.RateText);
        // The text-parsed fee keeps its rate and mode but takes the timing chosen above through a
        // with-copy.
        return parsed is null ? null : parsed with { ChargeTiming = mode };
    }

    private static FundSgshResolvedFee ZeroPercent()
    {
        return new FundSgshResolvedFee(0, DealFeeRateMode.Percentage, DealChargeTiming.FrontEnd);
    }

    private static bool IsFeeType(FundSgshRecord row, string feeType)
    {
        // Fee types compare ordinally after trimming; a null FeeType never matches.
        return string.Equals(row.FeeType?.Trim(), feeType, StringComparison.Ordinal);
    }

    private static FundSgshRecord? MatchAmountTier(IEnumerable<FundSgshRecord> rows, double amount)
    {
        // Only rows whose range can be determined take part in matching; the rest are ignored
        // unless no row has a range.
        var ranged = new List<(FundSgshRecord Row, AmountTierRange Range)>();
        foreach (var row in rows)
        {
            if (TryAmountRange(row, out var range))
            {
                ranged.Add((row, range));
            }
        }

        if (ranged.Count == 0)
        {
            // With no rangeable row the first candidate is used, or null when the filter left
            // nothing.
            return rows.FirstOrDefault();
        }

        // Tiers are tried from the lowest minimum up and the first containing the amount wins,
        // e.g. [0, 1,000,000), [1,000,000, 5,000,000) and [5,000,000, max] put 1,000,000 in the
        // second.
        foreach (var pair in ranged.OrderBy(t => t.Range.MinInclusive))
        {
            if (pair.Range.Contains(amount))
            {
                return pair.Row;
            }
        }

        // An amount no tier contains, such as a negative one or one in a gap, takes the tier with
        // the highest minimum.
        return ranged.OrderByDescending(t => t.Range.MinInclusive).First().Row;
    }

    private static FundSgshRecord? MatchHoldingTier(IEnumerable<FundSgshRecord> rows, int holdingDays)
    {
        var ranged = new List<(FundSgshRecord Row, HoldingTierRange Range)>();
        foreach (var row in rows)
        {
            if (TryHoldingRange(row, out var range))
            {
                ranged.Add((row, range));
            }
        }

        if (ranged.Count == 0)
        {
            return rows.FirstOrDefault();
        }

        var containing = new List<(FundSgshRecord Row, HoldingTierRange Range)>();
        foreach (var pair in ranged)
        {
            if (pair.Range.Contains(holdingDays))
            {
                containing.Add(pair);
            }
        }

        if (containing.Count > 0)
        {
            // Bounded containing tiers beat open-ended ones, then the smallest minimum and the
            // widest maximum win; 400 days inside both [365, 730) and [365, max] picks [365, 730).
            var bounded = containing.Where(t => t.Range.MaxDays != int.MaxValue).ToList();
            if (bounded.Count > 0)
            {
                return bounded.OrderBy(t => t.Range.MinDaysInclusive).ThenByDescending(t => t.Range.MaxDays).First().Row;
            }

            return containing.OrderBy(t => t.Range.MinDaysInclusive).First().Row;
        }

        // When no tier contains the days, the highest minimum is used, with a bounded tier ahead
        // of an open-ended one of the same minimum.
        return ranged.OrderByDescending(t => t.Range.MinDaysInclusive).ThenBy(t => t.Range.MaxDays == int.MaxValue ? 1 : 0).First().Row;
    }

    private static bool TryAmountRange(FundSgshRecord row, out AmountTierRange range)
    {
        // Numeric bounds beat tier text; a missing minimum becomes 0, a missing maximum
        // double.MaxValue, and unknown max inclusivity counts as exclusive.
        if (row.AmountMin.HasValue || row.AmountMax.HasValue)
        {
            range = new AmountTierRange(
                row.AmountMin ?? 0,
                row.AmountMax ?? double.MaxValue,
                row.AmountMaxInclusive ?? false);
            return true;
        }

        return TryParseAmountTier(row.AmountTier, out range);
    }

    private static bool TryHoldingRange(FundSgshRecord row, out HoldingTierRange range)
    {
        // The same precedence holds for days; an absent maximum becomes int.MaxValue, which
        // MatchHoldingTier treats as open-ended.
        if (row.HoldMinDays.HasValue || row.HoldMaxDays.HasValue)
        {
            range = new HoldingTierRange(
                row.HoldMinDays ?? 0,
                row.HoldMaxDays ?? int.MaxValue,
                row.HoldMaxInclusive ?? false);
            return true;
        }

        return TryParseHoldingTier(row.HoldingTier, out range);
    }

    internal static bool TryParseAmountTier(string? text, out AmountTierRange range)
    {
        range = default;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        var s = text.Trim();

        // Amounts are in units of ten thousand yuan, so "100万元以下" becomes [0, 1,000,000); text
        // with a parenthesis skips this branch.
        if (s.Contains("以下", StringComparison.Ordinal) &&
            !s.Contains('('))
        {
            if (!TryParseMoneyWan(s, out var wan))
            {
                return false;
            }

            range = new AmountTierRange(0, wan * 10000, false);
            return true;
        }

        // Any text containing "以上" is read as open-ended from its 万元 figure, with an inclusive
        // maximum of double.MaxValue.
        if (s.Contains("以上", StringComparison.Ordinal))
        {
            if (!TryParseMoneyWan(s, out var wan))
            {
                return false;
            }

            range = new AmountTierRange(wan * 10000, double.MaxValue, true);
            return true;
        }

        // A dash range such as "100万元(包含)-500万元" gives [1,000,000, 5,000,000), lower bound
        // inclusive and upper exclusive.
        var midDash = Regex.Match(s, @"([\d.]+)\s*万元\s*\(包含\)\s*-\s*([\d.]+)\s*万元", RegexOptions.CultureInvariant);
        if (midDash.Success &&
            double.TryParse(midDash.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var low) &&
            double.TryParse(midDash.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var high))
        {
            range = new AmountTierRange(low * 10000, high * 10000, false);
            return true;
        }

        return false;
    }

    internal static bool TryParseHoldingTier(string? text, out HoldingTierRange range)
    {
        range = default;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        var s = text.Trim();

        // "7天以下" gives [0, 7) and "365天以上" gives [365, max], both from the first number;
        // fractional days are truncated by the int cast.
        if (s.Contains('天', StringComparison.Ordinal))
        {
            if (s.Contains("以下", StringComparison.Ordinal))
            {
                if (!TryExtractNumber(s, out var maxValue))
                {
                    return false;
                }

                range = new HoldingTierRange(0, (int)maxValue, false);
                return true;
            }

            if (s.Contains("以上", StringComparison.Ordinal))
            {
                if (!TryExtractNumber(s, out var minValue))
                {
                    return false;
                }

                range = new HoldingTierRange((int)minValue, int.MaxValue, true);
                return true;
            }

            // The marker after the first number is optional and ignored because minimums are
            // always inclusive; only a marker after the second number makes the maximum inclusive.
            var day = Regex.Match(s, @"([\d.]+)\s*天\s*(?:\(包含\))?\s*-\s*([\d.]+)\s*天\s*(\(包含\))?", RegexOptions.CultureInvariant);
            if (day.Success &&
                double.TryParse(day.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var minDays) &&
                double.TryParse(day.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxDays))
            {
                var dayInclusive = day.Groups[3].Success;
                range = new HoldingTierRange((int)minDays, (int)maxDays, dayInclusive);
                return true;
            }
        }

        // Day text matching no day pattern falls through to these year checks; years convert at
        // 365 days and truncate, so "1年(包含)-2年" gives [365, 730).
        if (s.Contains('年', StringComparison.Ordinal))
        {
            var hit = Regex.Match(s, @"([\d.]+)\s*年\s*\(包含\)\s*-\s*([\d.]+)\s*年", RegexOptions.CultureInvariant);
            if (hit.Success &&
                double.TryParse(hit.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var minYear) &&
                double.TryParse(hit.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxYear))
            {
                range = new HoldingTierRange((int)(minYear * 365), (int)(maxYear * 365), false);
                return true;
            }

            // A range joined by a tilde, full-width tilde, 至 or 到, such as "1~3年", gives [365,
            // 1095] with the maximum inclusive, and only when its maximum exceeds its minimum.
            var range2 = Regex.Match(s, @"([\d.]+)\s*(?:年)?\s*[~～至到]\s*([\d.]+)\s*年", RegexOptions.CultureInvariant);
            if (range2.Success &&
                double.TryParse(range2.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var minYear2) &&
                double.TryParse(range2.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxYear2) &&
                maxYear2 > minYear2)
            {
                range = new HoldingTierRange((int)(minYear2 * 365), (int)(maxYear2 * 365), true);
                return true;
            }

            // Open-ended and below-only year tiers use the first number: "2年以上" gives [730, max]
            // and "1年以下" gives [0, 365).
            if (s.Contains("以上", StringComparison.Ordinal) && TryExtractNumber(s, out var ge))
            {
                range = new HoldingTierRange((int)(ge * 365), int.MaxValue, true);
                return true;
            }

            if (s.Contains("以下", StringComparison.Ordinal) && TryExtractNumber(s, out var le))
            {
                range = new HoldingTierRange(0, (int)(le * 365), false);
                return true;
            }
        }

        return false;
    }

    private static bool TryParseMoneyWan(string text, out double wan)
    {
        wan = 0;
        // Only the number right before 万元 is read, still in ten-thousand units; callers scale it.
        var m = Regex.Match(text, @"([\d.]+)\s*万元", RegexOptions.CultureInvariant);
        return m.Success && double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out wan);
    }

    /// <summary>
    /// Takes the first run of digits and dots; a run that is no valid number, like "1.2.3", fails.
    /// </summary>
    private static bool TryExtractNumber(string text, out double value)
    {
        value = 0;
        var match = NumberRegex.Match(text);
        return match.Success && double.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static readonly Regex NumberRegex = new(@"[\d.]+", RegexOptions.Compiled);

    internal readonly struct AmountTierRange
    {
        public AmountTierRange(double minInclusive, double maxExclusiveOrInclusive, bool maxInclusive)
        {
            MinInclusive = minInclusive;
            Max = maxExclusiveOrInclusive;
            MaxInclusive = maxInclusive;
        }

        public double MinInclusive { get; }

        public double Max { get; }

        public bool MaxInclusive { get; }

        public bool Contains(double amount)
        {
            if (amount < MinInclusive)
            {
                return false;
            }

            return MaxInclusive ? amount <= Max : amount < Max;
        }
    }

    /// <summary>
    /// A MaxDays of int.MaxValue marks an open-ended tier for MatchHoldingTier.
    /// </summary>
    internal readonly struct HoldingTierRange
    {
        public HoldingTierRange(int minDaysInclusive, int maxDaysExclusiveOrInclusive, bool maxInclusive)
        {
            MinDaysInclusive = minDaysInclusive;
            MaxDays = maxDaysExclusiveOrInclusive;
            MaxInclusive = maxInclusive;
        }

        public int MinDaysInclusive { get; }

        public int MaxDays { get; }

        public bool MaxInclusive { get; }

        public bool Contains(int days)
        {
            if (days < MinDaysInclusive)
            {
                return false;
            }

            return MaxInclusive ? days <= MaxDays : days < MaxDays;
        }
    }
}

/// <summary>
/// Rate is a percent number (1.5 meaning 1.5%) for Percentage and an amount for FixedAmount; every
/// resolver path here sets ChargeTiming.
/// </summary>
public sealed record FundSgshResolvedFee(
    double Rate,
    DealFeeRateMode FeeRateMode,
    DealChargeTiming? ChargeTiming = null);
