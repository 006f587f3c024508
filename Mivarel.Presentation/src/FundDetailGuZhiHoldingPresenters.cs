/*
 * Turns a fund's holding rows into display text from live quotes. Quote batches are reduced to a
 * map from code to last price, previous close and open. Each row's weight and change percent then
 * feed a shared contribution-rate calculation, and the results are formatted as fixed-decimal
 * strings or the shared empty text. Codes are stripped of their exchange prefix and compared
 * case-insensitively throughout, so lookups in ApplyQuotes match keys built by FromBatch. A
 * separate class decides whether the holdings section is shown, and a mutable state object tracks
 * the quote stream with a generation counter that reconnect loops can compare against.
 */
using System.Globalization;
using System.Threading;
using Mivarel.Application.AppNode;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>Last / PrevClose / Open 行情快照（基金详情 gzluna 持仓行）。</summary>
public sealed record FundDetailGuZhiHoldingQuote(double Last, double PrevClose, double Open);

/// <summary>贡献率计算输入单行。</summary>
public sealed record FundDetailGuZhiHoldingContributionInput(
    string Code,
    double NavWeightPct,
    double? ChangePct);

/// <summary>基金详情 gzluna 持仓贡献率 / 行情格式化。</summary>
public static class FundDetailGuZhiHoldingContributionPresenter
{
    /// <summary>贡献率 = 权重和 × (持仓权重 × 涨跌幅) / Σ|持仓权重 × 涨跌幅|。</summary>
    public static IReadOnlyDictionary<string, double> CalcContributionRates(
        IReadOnlyList<FundDetailGuZhiHoldingContributionInput> inputs)
    {
        // Keys ignore case, so "abc" and "ABC" share one entry; an empty input list returns this
        // empty map.
        var map = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        if (inputs.Count == 0)
        {
            return map;
        }

        var totalWeight = 0.0;
        var totalAbsContribution = 0.0;
        var contributionByCode = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in inputs)
        {
            // A row with no code, no change percent, or a non-finite number is skipped entirely:
            // it adds to neither total and gets no rate.
            if (string.IsNullOrWhiteSpace(item.Code) ||
                item.ChangePct is not { } changePct ||
                !double.IsFinite(item.NavWeightPct) ||
                !double.IsFinite(changePct))
            {
                continue;
            }

            var contribution = item.NavWeightPct * changePct;
            // If a code repeats, the later row overwrites the stored contribution, but both rows
            // have already been added to the two totals.
            contributionByCode[item.Code] = contribution;
            totalAbsContribution += Math.Abs(contribution);
            totalWeight += item.NavWeightPct;
        }

        // When no row survived or every change was zero, the denominator is zero, so an empty map
        // is returned instead of dividing.
        if (totalAbsContribution == 0)
        {
            return map;
        }

        foreach (var (code, contribution) in contributionByCode)
        {
            // Example: A has weight 10 and change +2, giving 20; B has weight 5 and change -4,
            // giving -20. totalAbs is 40 and totalWeight is 15, so A gets 15*20/40 = 7.5 and B
            // gets -7.5. The absolute rates sum to the valid rows' total weight.
            map[code] = totalWeight * contribution / totalAbsContribution;
        }

        return map;
    }

    /// <summary>有限数保留 3 位小数，否则 "--"。</summary>
    public static string FormatContributionRate(double? value)
    {
        // Null, NaN and infinity give the empty text; 7.5 becomes "7.500".
        if (value is not { } v || !double.IsFinite(v))
        {
            return FundDetailOtherInfoTableCopyPresenter.EmptyText;
        }

        return v.ToString("0.000", CultureInfo.InvariantCulture);
    }

    /// <summary>持仓价格格式化：有限且 &gt; 0 时 toFixed(2)。</summary>
    public static string FormatPrice(double? value)
    {
        // Zero or negative prices are treated as missing, not shown as "0.00".
        if (value is not { } quoteValue || !double.IsFinite(quoteValue) || quoteValue <= 0)
        {
            return FundDetailOtherInfoTableCopyPresenter.EmptyText;
        }

        return quoteValue.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>涨跌额格式化：有限数 toFixed(2)，不带千分位与前缀。</summary>
    public static string FormatSignedChange(double? value)
    {
        // Negative values keep the minus sign from formatting, and positive values get no plus
        // sign.
        if (value is not { } quoteValue || !double.IsFinite(quoteValue))
        {
            return FundDetailOtherInfoTableCopyPresenter.EmptyText;
        }

        return quoteValue.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>涨跌幅格式化：有限数 toFixed(2) + %。</summary>
    public static string FormatChangePct(double? value)
    {
        if (value is not { } quoteValue || !double.IsFinite(quoteValue))
        {
            return FundDetailOtherInfoTableCopyPresenter.EmptyText;
        }

        // Example: 1.234 becomes "1.23%".
        return quoteValue.ToString("0.00", CultureInfo.InvariantCulture) + "%";
    }

    /// <summary>
    /// 当前市值（单位：万元）：持有份额 × 最新价 / 10000。
    /// </summary>
    public static string FormatCurrentMarketValueWan(decimal? shares, double? lastPrice)
    {
        // Zero shares pass and give "0.00"; negative shares or a non-positive price give the empty
        // text.
        if (shares is not { } shareValue ||
            lastPrice is not { } quoteValue ||
            shareValue < 0 ||
            !double.IsFinite(quoteValue) ||
            quoteValue <= 0)
        {
            return FundDetailOtherInfoTableCopyPresenter.EmptyText;
        }

        // Shares are converted from decimal to double. Example: 25000 shares at 12.34 is 308500,
        // divided by 10000 gives "30.85".
        var wan = (double)shareValue * quoteValue / 10000;
        return wan.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>由行情快照计算涨跌幅（%）。</summary>
    public static double? TryChangePct(FundDetailGuZhiHoldingQuote quote)
    {
        // Open is not checked here, only Last and PrevClose. Example: Last 10.5 and PrevClose 10
        // give (0.5/10)*100 = 5.
        if (quote.Last <= 0 ||
            quote.PrevClose <= 0 ||
            !double.IsFinite(quote.Last) ||
            !double.IsFinite(quote.PrevClose))
        {
            return null;
        }

        return (quote.Last - quote.PrevClose) / quote.PrevClose * 100;
    }

    /// <summary>由行情快照计算涨跌额。</summary>
    public static double? TryChange(FundDetailGuZhiHoldingQuote quote)
    {
        if (quote.Last <= 0 ||
            quote.PrevClose <= 0 ||
            !double.IsFinite(quote.Last) ||
            !double.IsFinite(quote.PrevClose))
        {
            return null;
        }

        // Uses the same guard as TryChangePct; 10.5 against 10 gives 0.5.
        return quote.Last - quote.PrevClose;
    }

    /// <summary>将行情快照写入持仓行（无快照时行情各列与当前市值均置空）。</summary>
    public static IReadOnlyList<FundDetailLineItem> ApplyQuotes(
        IReadOnlyList<FundDetailLineItem> lines,
        IReadOnlyDictionary<string, FundDetailGuZhiHoldingQuote> quotes)
    {
        if (lines.Count == 0)
        {
            // An empty list is returned as the same instance, not copied.
            return lines;
        }

        // A null map is replaced with an empty one, so every row falls into the blank-columns
        // branch below.
        quotes ??= new Dictionary<string, FundDetailGuZhiHoldingQuote>(StringComparer.OrdinalIgnoreCase);

        var inputs = new List<FundDetailGuZhiHoldingContributionInput>(lines.Count);
        foreach (var line in lines)
        {
            var code = ListedFundQuoteCodePresenter.StripExchangePrefix(line.CodeText ?? string.Empty);
            // The numeric weight is used first; otherwise it is parsed from the row's text, such
            // as "5.2%".
            var weight = line.NavWeightPct ?? TryParsePercent(line.ValueText);
            double? changePct = null;
            if (!string.IsNullOrWhiteSpace(code) &&
                quotes.TryGetValue(code, out var quote) &&
                quote is not null)
            {
                changePct = TryChangePct(quote);
            }

            // Rows with a code and weight are added even when they have no quote; their null
            // change makes CalcContributionRates drop them, so they do not count toward the
            // totals.
            if (!string.IsNullOrWhiteSpace(code) && weight.HasValue)
            {
                inputs.Add(new FundDetailGuZhiHoldingContributionInput(code, weight.Value, changePct));
            }
        }

        // Rates are computed over all rows before any row is rebuilt, because each rate depends on
        // totals across every row.
        var rates = CalcContributionRates(inputs);
        return lines.Select(line =>
        {
            var code = ListedFundQuoteCodePresenter.StripExchangePrefix(line.CodeText ?? string.Empty);
            // The code is derived exactly as in the first pass, so the quote and rate lookups use
            // the same key.
            if (string.IsNullOrWhiteSpace(code) || !quotes.TryGetValue(code, out var quote) || quote is null)
            {
                return line with
                {
                    LastPriceText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    ChangeText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    ChangePctText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    ContributionRateText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    PrevCloseText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    OpenText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                    CurrentMvText = FundDetailOtherInfoTableCopyPresenter.EmptyText,
                };
            }

            var change = TryChange(quote);
            var changePct = TryChangePct(quote);
            // A row can have a quote but no rate (for example, no weight), which yields the empty
            // contribution text.
            var hasRate = rates.TryGetValue(code, out var rate);

            return line with
            {
                LastPriceText = FormatPrice(quote.Last),
                ChangeText = FormatSignedChange(change),
                ChangePctText = FormatChangePct(changePct),
                ContributionRateText = FormatContributionRate(hasRate ? rate : null),
                PrevCloseText = FormatPrice(quote.PrevClose),
                OpenText = FormatPrice(quote.Open),
                CurrentMvText = FormatCurrentMarketValueWan(line.SharesRaw, quote.Last),
            };
        }).ToList();
    }

    private static double? TryParsePercent(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        // Surrounding whitespace and every trailing '%' are removed before parsing.
        var t = text.Trim().TrimEnd('%').Trim();
        // Invariant culture is tried first, with zh-CN as a fallback format.
        if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) &&
            !double.TryParse(t, NumberStyles.Float, CultureInfo.GetCultureInfo("zh-CN"), out v))
        {
            return null;
        }

        // Infinite results, such as from overflowing input, are rejected like unparsable text.
        return double.IsFinite(v) ? v : null;
    }
}

/// <summary>gzluna 持仓明细区的合格性与空文案。</summary>
public static class FundDetailGuZhiHoldingEligibilityPresenter
{
    /// <summary>不合格基金在持仓区显示的空文案。</summary>
    public static string EmptyMessage => FundDetailEmptyCopyPresenter.GuZhiHoldingNoRealtimeEmpty;

    /// <summary>
    /// MIVAREL 场外联接壳，以及 QDII、FOF、REITs、ETF联接 等类型不合格。
    /// </summary>
    public static bool IsContributionEligible(string? investTypeText, string? shell = null)
    {
        // The shell check runs before the type check, so a matching shell is ineligible whatever
        // its type.
        if (IsMivarelFeederShell(shell))
        {
            return false;
        }

        var type = (investTypeText ?? string.Empty).Trim();
        // A missing or blank type counts as eligible.
        if (type.Length == 0)
        {
            return true;
        }

        if (IsBlockedExactType(type))
        {
            return false;
        }

        // A substring match also rejects longer type names that contain this text.
        if (type.Contains("ETF联接", StringComparison.OrdinalIgnoreCase) ||
            type.Contains("ETF联接", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return true;
    }

    public static FundDetailBottomInfoContent BuildEmptyContent() =>
        FundDetailBottomInfoContent.Message(EmptyMessage);

    /// <summary>无持仓明细或货币型时隐藏 gzluna 底部区。</summary>
    public static bool ShouldHideGuZhiBottom(string? investTypeText, int holdingLineCount)
    {
        // A zero or negative line count always hides the section, whatever the type.
        if (holdingLineCount <= 0)
        {
            return true;
        }

        // The trimmed type is compared exactly and case-sensitively.
        return string.Equals((investTypeText ?? string.Empty).Trim(), "货币型", StringComparison.Ordinal);
    }

    private static bool IsMivarelFeederShell(string? shell) =>
        string.Equals((shell ?? string.Empty).Trim(), "mivarel_feeder", StringComparison.OrdinalIgnoreCase);

    private static bool IsBlockedExactType(string type) =>
        string.Equals(type, "QDII", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(type, "FOF", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(type, "Reits", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(type, "REITs", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(type, "ETF联接", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(type, "ETF联接", StringComparison.OrdinalIgnoreCase);
}

/// <summary>MarketQuoteBatch → 持仓 Last/PrevClose 映射与订阅码键。</summary>
public static class FundDetailGuZhiHoldingQuoteMapPresenter
{
    public static IReadOnlyDictionary<string, FundDetailGuZhiHoldingQuote> FromBatch(
        MarketQuoteBatch? batch)
    {
        var map = new Dictionary<string, FundDetailGuZhiHoldingQuote>(StringComparer.OrdinalIgnoreCase);
        // A null batch, null items or no items all yield an empty map.
        if (batch?.Items is null || batch.Items.Count == 0)
        {
            return map;
        }

        foreach (var bar in batch.Items)
        {
            var normalized = ListedFundQuoteCodePresenter.StripExchangePrefix(bar.Code);
            // A bar whose Last or PrevClose is non-positive or non-finite never enters the map.
            if (string.IsNullOrWhiteSpace(normalized) || !IsValidQuote(bar.Last, bar.PrevClose))
            {
                continue;
            }

            // A missing or invalid Open falls back to Last, so OpenText still shows a price.
            var open = bar.Open > 0 && double.IsFinite(bar.Open) ? bar.Open : bar.Last;
            // Bars that reduce to the same code overwrite each other; the last one wins.
            map[normalized] = new FundDetailGuZhiHoldingQuote(bar.Last, bar.PrevClose, open);
        }

        return map;
    }

    public static string BuildCodesKey(IEnumerable<string>? codes)
    {
        if (codes is null)
        {
            return string.Empty;
        }

        // The codes are sorted and de-duplicated ignoring case, so the same set in any order gives
        // the same key. Example: ["b","A","a"] becomes "A,b", with the first spelling kept.
        var set = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in codes)
        {
            var normalized = ListedFundQuoteCodePresenter.StripExchangePrefix(raw);
            if (normalized.Length != 0)
            {
                set.Add(normalized);
            }
        }

        // No usable codes gives an empty string, the same value as a null input.
        return set.Count == 0 ? string.Empty : string.Join(",", set);
    }

    public static IReadOnlyList<string> CollectHoldingCodes(
        IReadOnlyList<FundDetailReportSummary>? reports)
    {
        if (reports is null || reports.Count == 0)
        {
            return Array.Empty<string>();
        }

        // Only the first report's lines are collected; later reports are ignored.
        var report = reports[0];
        var list = new List<string>();
        foreach (var line in report.Lines)
        {
            // The order of codes and any duplicates are kept as they appear in the lines.
            var code = ListedFundQuoteCodePresenter.StripExchangePrefix(line.CodeText);
            if (code.Length != 0)
            {
                list.Add(code);
            }
        }

        return list;
    }

    private static bool IsValidQuote(double last, double prevClose) =>
        last > 0 && prevClose > 0 && double.IsFinite(last) && double.IsFinite(prevClose);
}

/// <summary>持仓行情专用实时流连接态。</summary>
public sealed class FundDetailGuZhiHoldingQuoteStreamState
{
    public bool Alive { get; set; }

    public bool Connecting { get; set; }

    public long Reconnects { get; set; }

    /// <summary>主动断连 / 切换订阅时递增，使进行中的 WS 重连循环自然终止。</summary>
    private int _wsReconnectGeneration;

    /// <summary>
    /// Volatile access lets another thread's loop see the latest generation without taking a lock.
    /// </summary>
    public int WsReconnectGeneration
    {
        get => Volatile.Read(ref _wsReconnectGeneration);
        set => Volatile.Write(ref _wsReconnectGeneration, value);
    }

    public IMarketStreamConnection? Connection { get; set; }

    /// <summary>订阅的基金代码；与当前不同则重订阅。</summary>
    public string FundCode { get; set; } = string.Empty;

    public string CodesKey { get; set; } = string.Empty;

    /// <summary>
    /// True from MarkConnecting until MarkAlive or MarkDisconnected.
    /// </summary>
    public bool IsActiveOrConnecting => Alive || Connecting;

    /// <summary>递增后监听循环应自行退出。</summary>
    public int BumpWsReconnectGeneration() => Interlocked.Increment(ref _wsReconnectGeneration);

    /// <summary>
    /// A loop captures the generation when it starts and compares it later; any bump in between
    /// makes this return false.
    /// </summary>
    public bool MatchesWsReconnectGeneration(int generation) => generation == WsReconnectGeneration;

    /// <summary>
    /// The fund code ignores case, while the codes key is compared ordinally, which relies on
    /// BuildCodesKey producing a stable sorted string.
    /// </summary>
    public bool MatchesSubscription(string fundCode, string codesKey) =>
        string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(CodesKey, codesKey, StringComparison.Ordinal);

    /// <summary>
    /// Records the target subscription but leaves Alive unchanged; null arguments are stored as
    /// empty strings.
    /// </summary>
    public void MarkConnecting(string fundCode, string codesKey)
    {
        Connecting = true;
        FundCode = fundCode ?? string.Empty;
        CodesKey = codesKey ?? string.Empty;
    }

    /// <summary>
    /// A successful connection resets the reconnect counter.
    /// </summary>
    public void MarkAlive()
    {
        Alive = true;
        Connecting = false;
        Reconnects = 0;
    }

    public void MarkDisconnected()
    {
        Alive = false;
        // Reconnects and the generation are left unchanged, unlike Clear.
        Connecting = false;
    }

    public void Clear()
    {
        MarkDisconnected();
        Reconnects = 0;
        // Bumping the generation makes any loop still holding an earlier generation stop matching.
        BumpWsReconnectGeneration();
        // Only the reference is dropped; this method does not close the connection.
        Connection = null;
        FundCode = string.Empty;
        CodesKey = string.Empty;
    }
}
