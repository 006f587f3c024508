/*
 * View model for one row of the listed-fund browse table, raising PropertyChanged so bound cells
 * refresh. Code, name, category and tags are fixed at construction. Quotes arrive through
 * ApplyQuote, NAV and premium through ApplyPremium, and selection, AI text and sequence number
 * through their own setters. Each setter except ApplyPremium returns early when nothing changed;
 * otherwise it raises change for both the raw values and every formatted text derived from them.
 * The text properties format on each read and show "---" for missing or non-positive values.
 */
using System.ComponentModel;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public sealed class ListedFundBrowseRow : INotifyPropertyChanged
{
    private int _seq;
    private double _last;
    private double _prevClose;
    private double _change;
    private double _changePercent;
    private double _high;
    private double _low;
    private double _open;
    private string _tradeDate;
    private decimal? _unitNav;
    /// <summary>
    /// Zero means no NAV date; NavDateText treats anything below 19000101 as missing.
    /// </summary>
    private int _navDateYyyymmdd;
    private decimal? _premiumPct;
    private QuoteTickDirection _tickDirection;
    private QuoteTickDirection _premiumDirection;
    private bool _isSelected;
    /// <summary>
    /// Incremented only when the last price changes, giving the view a counter it can watch to
    /// flash the row.
    /// </summary>
    private int _pulseToken;
    /// <summary>
    /// Stored trimmed, or null when blank, so equality checks in ApplyAiReadoutText see blank and
    /// cleared text as the same.
    /// </summary>
    private string? _aiReadoutText;
    private string _premiumTooltip = string.Empty;

    public ListedFundBrowseRow(
        string code,
        string displayName,
        string category,
        int seq = 0,
        double last = 0,
        double prevClose = 0,
        double change = 0,
        double changePercent = 0,
        double high = 0,
        double low = 0,
        double open = 0,
        string tradeDate = "",
        IReadOnlyList<string>? tags = null)
    {
        Code = code ?? string.Empty;
        DisplayName = displayName ?? string.Empty;
        Category = ListedFundBrowseCategoryPresenter.NormalizeCategory(category);
        // Null or empty tags become a shared empty array; otherwise blank or null entries are
        // dropped and the rest trimmed, so [" A ", " ", null] becomes ["A"].
        Tags = tags == null || tags.Count == 0
            ? Array.Empty<string>()
            : tags.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()).ToArray();
        _seq = seq;
        _last = last;
        _prevClose = prevClose;
        _change = change;
        _changePercent = changePercent;
        _high = high;
        _low = low;
        _open = open;
        _tradeDate = tradeDate ?? string.Empty;
        // The starting direction comes from the passed change value, not from last and prevClose;
        // ApplyQuote recomputes both later.
        _tickDirection = ResolveSessionDirection(_change);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Code { get; }
    public string DisplayName { get; }
    public string Category { get; }
    public IReadOnlyList<string> Tags { get; }

    public int Seq
    {
        get => _seq;
        private set
        {
            // The private setter is reached only through WithSeq. SeqText is raised as well
            // because it is derived from Seq.
            if (_seq == value)
            {
                return;
            }
            _seq = value;
            OnPropertyChanged(nameof(Seq));
            OnPropertyChanged(nameof(SeqText));
        }
    }

    public double Last => _last;
    public double PrevClose => _prevClose;
    public double Change => _change;
    public double ChangePercent => _changePercent;
    public double High => _high;
    public double Low => _low;
    public double Open => _open;
    public string TradeDate => _tradeDate;
    public decimal? UnitNav => _unitNav;
    public decimal? PremiumPct => _premiumPct;
    public string PremiumTooltip => _premiumTooltip;
    /// <summary>
    /// Shows "---" when there is no text; AiReadoutRawText exposes the stored value, including
    /// null.
    /// </summary>
    public string AiReadoutText =>
        string.IsNullOrWhiteSpace(_aiReadoutText) ? "---" : _aiReadoutText!;

    public string? AiReadoutRawText => _aiReadoutText;

    public void ApplyAiReadoutText(string? text)
    {
        // Example: "  note " is stored as "note". Re-applying the same text, or blank text when
        // already cleared, raises no event because of the ordinal comparison.
        var normalized = string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        if (string.Equals(_aiReadoutText, normalized, StringComparison.Ordinal))
        {
            return;
        }

        _aiReadoutText = normalized;
        OnPropertyChanged(nameof(AiReadoutText));
    }

    /// <summary>
    /// Zero or negative sequence numbers show as blank.
    /// </summary>
    public string SeqText => Seq <= 0 ? string.Empty : Seq.ToString();
    /// <summary>
    /// Shows four decimals, so 1.23456 becomes "1.2346". A null or non-positive NAV shows "---".
    /// </summary>
    public string UnitNavText => _unitNav is > 0m ? _unitNav.Value.ToString("0.0000") : "---";
    public string NavDateText => _navDateYyyymmdd >= 19000101
        ? ListedFundPremiumCalculator.FormatNavDate(_navDateYyyymmdd)
        : "---";
    public string PremiumPctText => FormatPremiumPct(_premiumPct);
    public QuoteTickDirection PremiumDirection => _premiumDirection;
    public bool IsSelected => _isSelected;
    /// <summary>
    /// Gives the selection overlay a binding value that is either fully visible or hidden.
    /// </summary>
    public double SelectionOverlayOpacity => _isSelected ? 1.0 : 0.0;

    public void ApplySelected(bool selected)
    {
        if (_isSelected == selected)
        {
            return;
        }

        _isSelected = selected;
        OnPropertyChanged(nameof(IsSelected));
        OnPropertyChanged(nameof(SelectionOverlayOpacity));
    }

    public string LastText => FormatPrice(Last);
    public string ChangeText => HasChange ? FormatSigned(Change) : "---";
    public string ChangePercentText => HasChange ? FormatPercent(ChangePercent) : "---";
    public string HighText => FormatPrice(High);
    public string LowText => FormatPrice(Low);
    public string OpenText => FormatPrice(Open);
    public string PrevCloseText => FormatPrice(PrevClose);
    public QuoteTickDirection TickDirection => _tickDirection;
    public int PulseToken => _pulseToken;
    public QuoteTickDirection OpenVsPrevDirection => CompareToPrev(Open);
    public QuoteTickDirection HighVsPrevDirection => CompareToPrev(High);
    public QuoteTickDirection LowVsPrevDirection => CompareToPrev(Low);

    /// <summary>
    /// Both prices must be positive; otherwise the change texts show "---", even though Change
    /// holds 0.
    /// </summary>
    private bool HasChange => Last > 0 && PrevClose > 0;

    /// <summary>
    /// Mutates this instance and returns it, for chaining while building lists.
    /// </summary>
    public ListedFundBrowseRow WithSeq(int seq)
    {
        Seq = seq;
        return this;
    }

    public void ApplyQuote(double last, double prevClose, double open, double high, double low, string tradeDate)
    {
        // A move of at least 0.001 counts as a change, and so does crossing between non-positive
        // and positive. For example, 0 to 0.0005 counts even though the difference is below 0.001.
        var lastChanged = Math.Abs(_last - last) >= 0.001 || (_last <= 0 != last <= 0);
        var nextTradeDate = tradeDate ?? string.Empty;
        // When every price is within 0.001 and the trade date is unchanged, the call raises no
        // events and does not pulse.
        if (!lastChanged
            && Math.Abs(_prevClose - prevClose) < 0.001
            && Math.Abs(_open - open) < 0.001
            && Math.Abs(_high - high) < 0.001
            && Math.Abs(_low - low) < 0.001
            && string.Equals(_tradeDate, nextTradeDate, StringComparison.Ordinal))
        {
            return;
        }

        // Example: last 1.05 and prevClose 1.00 give change 0.05 and changePercent 5.0. When last
        // is 0 but prevClose is positive, both values are 0.
        var change = last > 0 && prevClose > 0 ? last - prevClose : 0;
        var changePercent = prevClose > 0 ? change / prevClose * 100.0 : 0;

        _last = last;
        _prevClose = prevClose;
        _change = change;
        _changePercent = changePercent;
        _high = high;
        _low = low;
        _open = open;
        _tradeDate = nextTradeDate;
        _tickDirection = ResolveSessionDirection(change);

        // All fields are assigned before any event, so handlers reading one property already see
        // the other new values.
        OnPropertyChanged(nameof(Last));
        OnPropertyChanged(nameof(PrevClose));
        OnPropertyChanged(nameof(Change));
        OnPropertyChanged(nameof(ChangePercent));
        OnPropertyChanged(nameof(High));
        OnPropertyChanged(nameof(Low));
        OnPropertyChanged(nameof(Open));
        OnPropertyChanged(nameof(TradeDate));
        OnPropertyChanged(nameof(LastText));
        OnPropertyChanged(nameof(PrevCloseText));
        OnPropertyChanged(nameof(ChangeText));
        OnPropertyChanged(nameof(ChangePercentText));
        OnPropertyChanged(nameof(HighText));
        OnPropertyChanged(nameof(LowText));
        OnPropertyChanged(nameof(OpenText));
        OnPropertyChanged(nameof(TickDirection));
        OnPropertyChanged(nameof(OpenVsPrevDirection));
        OnPropertyChanged(nameof(HighVsPrevDirection));
        OnPropertyChanged(nameof(LowVsPrevDirection));
        // Only a last-price change advances the pulse; changes to open, high, low or date alone do
        // not.
        if (lastChanged)
        {
            _pulseToken++;
            OnPropertyChanged(nameof(PulseToken));
        }
    }

    public ListedFundBrowseRow WithQuote(double last, double prevClose, double open, double high, double low, string tradeDate)
    {
        ApplyQuote(last, prevClose, open, high, low, tradeDate);
        return this;
    }

    public void ApplyPremium(ListedFundNavPoint? navPoint, decimal marketPrice, int? quoteTradeDayYyyymmdd = null)
    {
        // NAV columns show only when the quote day and the NAV trade day are both valid and equal.
        // A NAV dated before the quote's day clears the columns and sets the suppressed-in-session
        // tooltip.
        if (!ListedFundPremiumCalculator.ShouldExposeOffExchangeNavColumns(quoteTradeDayYyyymmdd, navPoint?.TradeDate))
        {
            _unitNav = null;
            _navDateYyyymmdd = 0;
            _premiumPct = null;
            _premiumDirection = QuoteTickDirection.Flat;
            _premiumTooltip = ListedFundBrowseCategoryCopyPresenter.PremiumSuppressedInSession;
        }
        else
        {
            // A NAV that is zero or negative is stored as null, so UnitNavText shows "---".
            _unitNav = navPoint is { UnitNav: > 0m } ? navPoint.UnitNav : null;
            _navDateYyyymmdd = navPoint?.TradeDate ?? 0;
            // Premium needs a positive market price and a NAV point; the calculator also returns
            // null when the NAV is not positive.
            _premiumPct = marketPrice > 0m && navPoint != null
                ? ListedFundPremiumCalculator.TryComputePremiumPct(marketPrice, navPoint.UnitNav)
                : null;
            _premiumDirection = ResolvePremiumDirection(_premiumPct);
            _premiumTooltip = BuildPremiumTooltip(marketPrice, navPoint);
        }
        // These events are raised in both branches on every call, even when the values did not
        // change.
        OnPropertyChanged(nameof(UnitNav));
        OnPropertyChanged(nameof(PremiumPct));
        OnPropertyChanged(nameof(UnitNavText));
        OnPropertyChanged(nameof(NavDateText));
        OnPropertyChanged(nameof(PremiumPctText));
        OnPropertyChanged(nameof(PremiumDirection));
        OnPropertyChanged(nameof(PremiumTooltip));
    }

    private static string BuildPremiumTooltip(decimal marketPrice, ListedFundNavPoint? navPoint)
    {
        // Falls back to the needs-price-and-NAV text when either input is missing or not positive.
        if (navPoint == null || marketPrice <= 0m || navPoint.UnitNav <= 0m)
        {
            return ListedFundBrowseCategoryCopyPresenter.PremiumNeedsPriceAndNav;
        }

        return ListedFundBrowseCategoryCopyPresenter.FormatPremiumDetail(
            marketPrice,
            navPoint.UnitNav,
            ListedFundPremiumCalculator.FormatNavDate(navPoint.TradeDate));
    }

    private static QuoteTickDirection ResolvePremiumDirection(decimal? premiumPct)
    {
        if (premiumPct == null)
        {
            return QuoteTickDirection.Flat;
        }

        // The premium is already rounded to two decimals by the calculator, so any nonzero value
        // (at least 0.01 in size) is clearly beyond this 0.001 band.
        const decimal threshold = 0.001m;
        if (premiumPct.Value > threshold)
        {
            return QuoteTickDirection.Up;
        }

        if (premiumPct.Value < -threshold)
        {
            return QuoteTickDirection.Down;
        }

        return QuoteTickDirection.Flat;
    }

    private static string FormatPremiumPct(decimal? premiumPct)
    {
        if (premiumPct == null)
        {
            return "---";
        }

        var value = premiumPct.Value;
        // Near-zero values show "0.00%" with no sign. Positive values get an explicit "+", so 1.5
        // shows "+1.50%" and -0.25 shows "-0.25%".
        if (Math.Abs(value) < 0.001m)
        {
            return "0.00%";
        }

        return value > 0m ? $"+{value:0.00}%" : $"{value:0.00}%";
    }

    /// <summary>
    /// Colours open, high and low against the previous close using the same 0.001 band as the
    /// session direction.
    /// </summary>
    private QuoteTickDirection CompareToPrev(double value)
    {
        // Flat whenever either price is missing, so absent data is never shown as up or down.
        if (value <= 0 || PrevClose <= 0)
        {
            return QuoteTickDirection.Flat;
        }

        const double threshold = 0.001;
        var diff = value - PrevClose;
        if (diff > threshold)
        {
            return QuoteTickDirection.Up;
        }

        if (diff < -threshold)
        {
            return QuoteTickDirection.Down;
        }

        return QuoteTickDirection.Flat;
    }

    private static QuoteTickDirection ResolveSessionDirection(double change)
    {
        const double threshold = 0.001;
        if (change > threshold)
        {
            return QuoteTickDirection.Up;
        }

        if (change < -threshold)
        {
            return QuoteTickDirection.Down;
        }

        return QuoteTickDirection.Flat;
    }

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private static string FormatPrice(double value)
    {
        // Non-positive prices show "---"; others show three decimals, so 1.5 becomes "1.500".
        if (value <= 0)
        {
            return "---";
        }

        return value.ToString("0.000");
    }

    private static string FormatSigned(double value)
    {
        // Values within 1e-7 of zero print as unsigned "0.000"; positive values get a leading "+".
        if (Math.Abs(value) < 0.0000001)
        {
            return "0.000";
        }

        return value > 0 ? $"+{value:0.000}" : value.ToString("0.000");
    }

    private static string FormatPercent(double value)
    {
        // Uses the same near-zero and sign rule as FormatSigned, with two decimals and a percent
        // sign.
        if (Math.Abs(value) < 0.0000001)
        {
            return "0.00%";
        }

        return value > 0 ? $"+{value:0.00}%" : $"{value:0.00}%";
    }
}
