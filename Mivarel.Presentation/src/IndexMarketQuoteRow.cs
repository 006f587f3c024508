/*
 * Row view-model for one index quote. Private setters go through SetField, which raises
 * PropertyChanged only on a real change, and each setter also raises the derived text and
 * direction properties that read its field. ApplyFrom copies another row into this instance so an
 * existing object can be refreshed in place, and bumps PulseToken when the last price moved.
 * Display text shows "---" for missing data, and zero or negative prices count as missing.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 行情列表行模型（单行内多字段展示）。
/// 带 <see cref="PulseToken"/> + 变化方向，便于界面端做动画。
/// </summary>
public sealed class IndexMarketQuoteRow : INotifyPropertyChanged
{
    /// <summary>展示用北京时间。</summary>
    private static readonly TimeZoneInfo BeijingTimeZone = ResolveBeijingTimeZone();

    private int _seq;
    private double _last;
    private double _prevClose;
    private double _open;
    private double _high;
    private double _low;
    private double _change;
    private double _changePercent;
    private double _volume;
    private double _amount;
    private bool _isSelected;
    private QuoteTickDirection _tickDirection;
    /// <summary>
    /// Starts at 0 and is only incremented, in ApplyFrom, each time the last price moves.
    /// </summary>
    private int _pulseToken;
    private int? _relatedFundCount;
    private string? _relatedFundTooltipText;
    /// <summary>
    /// Holds trimmed text, or null when blank; AiReadoutText adds the placeholder.
    /// </summary>
    private string? _aiReadoutText;
    private string _code = string.Empty;
    private string _displayName = string.Empty;
    private string _tradeDate = string.Empty;

    public IndexMarketQuoteRow(
        string code,
        string displayName,
        string tradeDate,
        double last,
        double prevClose,
        double change,
        double changePercent,
        double volume,
        double amount,
        bool isSelected,
        double open = 0,
        double high = 0,
        double low = 0,
        int seq = 0)
    {
        // Null strings become empty, so Code, DisplayName and TradeDate never return null.
        _code = code ?? string.Empty;
        _displayName = displayName ?? string.Empty;
        _tradeDate = tradeDate ?? string.Empty;
        _last = last;
        _prevClose = prevClose;
        _open = open;
        _high = high;
        _low = low;
        _change = change;
        _changePercent = changePercent;
        _volume = volume;
        _amount = amount;
        _isSelected = isSelected;
        _seq = seq;
        // The initial direction comes from the sign of change with a 0.001 dead band.
        _tickDirection = ResolveSessionDirection(change);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Code
    {
        get => _code;
        private set => SetField(ref _code, value ?? string.Empty);
    }

    public string DisplayName
    {
        get => _displayName;
        private set => SetField(ref _displayName, value ?? string.Empty);
    }

    /// <summary>行情数据日。</summary>
    public string TradeDate
    {
        get => _tradeDate;
        private set
        {
            // TradeDateText is computed from _tradeDate, so its change must be raised here too.
            if (SetField(ref _tradeDate, value ?? string.Empty))
                OnPropertyChanged(nameof(TradeDateText));
        }
    }

    /// <summary>表格「日期」列：统一文本为 yyyy-MM-dd。</summary>
    public string TradeDateText => FormatTradeDateDisplay(_tradeDate);

    /// <summary>序号；非正数时不显示。</summary>
    public int Seq
    {
        get => _seq;
        private set
        {
            if (SetField(ref _seq, value))
                OnPropertyChanged(nameof(SeqText));
        }
    }

    public string SeqText
    {
        get
        {
            // Zero and negative sequences display blank.
            if (Seq <= 0)
                return string.Empty;

            return Seq.ToString();
        }
    }

    /// <summary>关联基金数量（只读成品列）。</summary>
    public string RelatedFundCountText =>
        IndexMarketRelatedFundCounts.FormatCountText(_relatedFundCount);

    public int? RelatedFundCount => _relatedFundCount;

    /// <summary>关联基金提示（悬浮列）。</summary>
    public string? RelatedFundTooltipText => _relatedFundTooltipText;

    /// <summary>看板「AI 读图」列；空时成品 ---。</summary>
    public string AiReadoutText =>
        string.IsNullOrWhiteSpace(_aiReadoutText) ? "---" : _aiReadoutText!;

    /// <summary>FNV 指纹用，不含 --- 占位。</summary>
    public string? AiReadoutRawText => _aiReadoutText;

    public void ApplyRelatedFundCount(int? count)
        => ApplyRelatedFundInfo(count, funds: null, tooltipOverride: null);

    public void ApplyAiReadoutText(string? text)
    {
        // Whitespace-only text is stored as null, so it hashes and displays the same as no text.
        var next = string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        if (SetField(ref _aiReadoutText, next))
            OnPropertyChanged(nameof(AiReadoutText));
    }

    public void ApplyRelatedFundInfo(
        int? count,
        IReadOnlyList<IndexRelatedFundEntry>? funds,
        string? tooltipOverride = null)
    {
        // Count and tooltip are compared separately, and each raises its text notification only
        // when it actually changed.
        if (SetField(ref _relatedFundCount, count))
            OnPropertyChanged(nameof(RelatedFundCountText));

        // An explicit tooltip wins; otherwise text is formatted from the fund list and count.
        // ApplyFrom passes the source's stored tooltip, so a null tooltip there falls back to
        // formatting with no fund list.
        var tooltip = tooltipOverride
            ?? IndexMarketRelatedFundCounts.FormatTooltipText(funds, count);
        if (SetField(ref _relatedFundTooltipText, tooltip))
            OnPropertyChanged(nameof(RelatedFundTooltipText));
    }

    /// <summary>现价；无数据时为 0，UI 显示为短横。</summary>
    public double Last
    {
        get => _last;
        private set
        {
            if (SetField(ref _last, value))
            {
                OnPropertyChanged(nameof(LastText));
                OnPropertyChanged(nameof(IsUp));
            }
        }
    }

    /// <summary>昨收；开/高/低相对昨收的方向依赖该列。</summary>
    public double PrevClose
    {
        get => _prevClose;
        private set
        {
            if (SetField(ref _prevClose, value))
            {
                // Both change texts hide when PrevClose is not positive, and the open, high and
                // low directions compare against it, so all of them are re-raised.
                OnPropertyChanged(nameof(ChangeText));
                OnPropertyChanged(nameof(ChangePercentText));
                OnPropertyChanged(nameof(LastText));
                OnPropertyChanged(nameof(PrevCloseText));
                OnPropertyChanged(nameof(OpenVsPrevDirection));
                OnPropertyChanged(nameof(HighVsPrevDirection));
                OnPropertyChanged(nameof(LowVsPrevDirection));
            }
        }
    }

    /// <summary>今开。</summary>
    public double Open
    {
        get => _open;
        private set
        {
            if (SetField(ref _open, value))
            {
                OnPropertyChanged(nameof(OpenText));
                OnPropertyChanged(nameof(OpenVsPrevDirection));
            }
        }
    }

    public double High
    {
        get => _high;
        private set
        {
            if (SetField(ref _high, value))
            {
                OnPropertyChanged(nameof(HighText));
                OnPropertyChanged(nameof(HighVsPrevDirection));
            }
        }
    }

    public double Low
    {
        get => _low;
        private set
        {
            if (SetField(ref _low, value))
            {
                OnPropertyChanged(nameof(LowText));
                OnPropertyChanged(nameof(LowVsPrevDirection));
            }
        }
    }

    /// <summary>涨跌额。</summary>
    public double Change
    {
        get => _change;
        private set
        {
            if (SetField(ref _change, value))
            {
                OnPropertyChanged(nameof(ChangeText));
                OnPropertyChanged(nameof(IsUp));
            }
        }
    }

    public double ChangePercent
    {
        get => _changePercent;
        private set
        {
            if (SetField(ref _changePercent, value))
                OnPropertyChanged(nameof(ChangePercentText));
        }
    }

    public double Volume
    {
        get => _volume;
        // Volume has no derived text, so only its own notification fires.
        private set => SetField(ref _volume, value);
    }

    public double Amount
    {
        get => _amount;
        private set
        {
            if (SetField(ref _amount, value))
                OnPropertyChanged(nameof(AmountText));
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        // Routes through ApplySelected so the two opacity properties are notified as well.
        private set => ApplySelected(value);
    }

    /// <summary>选中纯色覆盖层不透明度。</summary>
    public double SelectionOverlayOpacity => _isSelected ? 1.0 : 0.0;

    /// <summary>选中左侧描边不透明度。</summary>
    public double SelectionAccentOpacity => _isSelected ? 1.0 : 0.0;

    /// <summary>设置选中态并通知相关属性变更。</summary>
    public void ApplySelected(bool selected)
    {
        // This setter bypasses SetField, so it needs its own unchanged-value guard.
        if (_isSelected == selected)
            return;

        _isSelected = selected;
        OnPropertyChanged(nameof(IsSelected));
        OnPropertyChanged(nameof(SelectionOverlayOpacity));
        OnPropertyChanged(nameof(SelectionAccentOpacity));
    }

    /// <summary>最新价成品列：保留两位小数；行情未返回现价时显示短横线。</summary>
    public string LastText => Last > 0 ? Last.ToString("0.00") : "---";

    /// <summary>昨收成品列：保留两位小数；无昨收时显示短横线。</summary>
    public string PrevCloseText => PrevClose > 0 ? PrevClose.ToString("0.00") : "---";

    /// <summary>表格「日期」成品列：yyyy-MM-dd；无日期时显示短横线。</summary>
    public static string FormatTradeDateDisplay(string? raw)
    {
        // Checks, in order, for an already dashed value, compact yyyyMMdd, anything DateTimeOffset
        // can parse, and then a plain DateTime; if none match, the trimmed input is returned
        // unchanged.
        if (string.IsNullOrWhiteSpace(raw))
            return "---";

        var text = raw.Trim();
        // Month and day are not checked here, so any ten-character text with dashes at positions 4
        // and 7 and a numeric year is returned as is.
        if (text.Length == 10 && text[4] == '-' && text[7] == '-'
                              && char.IsDigit(text[0]) && char.IsDigit(text[1])
                              && char.IsDigit(text[2]) && char.IsDigit(text[3]))
            return text;

        // Eight-digit compact dates are reformatted with dashes, using the invariant culture.
        if (text.Length == 8
            && DateTime.TryParseExact(
                text,
                "yyyyMMdd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var compact))
        {
            return compact.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        if (DateTimeOffset.TryParse(
                text,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces,
                out var withOffset))
        {
            // The parsed instant is shifted to Beijing time before the date is taken, so the day
            // can differ from the input's own calendar day.
            return TimeZoneInfo.ConvertTime(withOffset, BeijingTimeZone)
                .ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        if (DateTime.TryParse(
                text,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces,
                out var parsed))
        {
            // Times with no kind keep the date as written; Local and Utc ones are converted to UTC
            // and then to Beijing.
            if (parsed.Kind == DateTimeKind.Unspecified)
                return parsed.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            var utc = parsed.Kind == DateTimeKind.Local
                ? parsed.ToUniversalTime()
                : parsed;
            var beijing = TimeZoneInfo.ConvertTimeFromUtc(utc, BeijingTimeZone);
            return beijing.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        return text;
    }

    private static TimeZoneInfo ResolveBeijingTimeZone()
    {
        // Tries the Windows id and then the IANA id, because which one exists depends on the
        // platform's time zone data.
        foreach (var id in new[] { "China Standard Time", "Asia/Shanghai" })
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
            }
            catch (InvalidTimeZoneException)
            {
            }
        }

        // If neither id resolves, falls back to a fixed UTC+8 zone with no daylight rules.
        return TimeZoneInfo.CreateCustomTimeZone(
            "Beijing",
            TimeSpan.FromHours(8),
            "Beijing",
            "Beijing");
    }

    /// <summary>
    /// Same rule as LastText: two decimals when positive, dashes otherwise.
    /// </summary>
    public string OpenText => Open > 0 ? Open.ToString("0.00") : "---";
    public string HighText => High > 0 ? High.ToString("0.00") : "---";
    public string LowText => Low > 0 ? Low.ToString("0.00") : "---";

    /// <summary>
    /// Both prices must be positive. The section format signs nonzero values, e.g. 1.5 gives
    /// "+1.50", -0.2 gives "-0.20" and 0 gives "0.00".
    /// </summary>
    public string ChangeText
        => PrevClose <= 0 || Last <= 0 ? "---" : $"{Change:+0.00;-0.00;0.00}";

    public string ChangePercentText
        => PrevClose <= 0 || Last <= 0 ? "---" : $"{ChangePercent:+0.00;-0.00;0.00}%";

    /// <summary>
    /// Amount is shown only when a last price exists, and uses the crosshair presenter's formatter.
    /// </summary>
    public string AmountText => Last > 0
        ? IndexMarketCrosshairPresenter.FormatAmount(Amount)
        : "---";

    /// <summary>
    /// A zero change counts as up.
    /// </summary>
    public bool IsUp => Change >= 0;

    /// <summary>开盘相对昨收的方向。</summary>
    public QuoteTickDirection OpenVsPrevDirection => CompareToPrev(Open);

    public QuoteTickDirection HighVsPrevDirection => CompareToPrev(High);

    public QuoteTickDirection LowVsPrevDirection => CompareToPrev(Low);

    public QuoteTickDirection TickDirection
    {
        get => _tickDirection;
        private set => SetField(ref _tickDirection, value);
    }

    public int PulseToken
    {
        get => _pulseToken;
        private set => SetField(ref _pulseToken, value);
    }

    /// <summary>
    /// Copies every field of source through the private setters, so each changed property raises
    /// its own notifications. Returns whether the last price moved, and returns false without
    /// changes for a null source.
    /// </summary>
    public bool ApplyFrom(IndexMarketQuoteRow? source)
    {
        if (source is null)
            return false;

        // Computed before Last is overwritten. A move of at least 0.01, or a switch between having
        // and lacking a price, counts; e.g. 10.00 to 10.005 does not.
        var priceChanged = Math.Abs(Last - source.Last) >= 0.01
            || (Last <= 0) != (source.Last <= 0);

        Code = source.Code;
        DisplayName = source.DisplayName;
        TradeDate = source.TradeDate;
        Seq = source.Seq;
        PrevClose = source.PrevClose;
        Open = source.Open;
        High = source.High;
        Low = source.Low;
        Last = source.Last;
        Change = source.Change;
        ChangePercent = source.ChangePercent;
        Volume = source.Volume;
        Amount = source.Amount;
        // Goes through ApplySelected, so the opacity notifications follow.
        IsSelected = source.IsSelected;
        ApplyRelatedFundInfo(source._relatedFundCount, funds: null, source._relatedFundTooltipText);
        ApplyAiReadoutText(source._aiReadoutText);
        // The direction is recomputed from the newly copied Change.
        TickDirection = ResolveSessionDirection(Change);

        if (priceChanged)
            PulseToken++;

        return priceChanged;
    }

    private QuoteTickDirection CompareToPrev(double value)
    {
        // A missing value or previous close reads as flat. Otherwise a 0.001 dead band applies,
        // e.g. an open of 10.0005 against a close of 10.0 is flat.
        if (value <= 0 || PrevClose <= 0)
            return QuoteTickDirection.Flat;

        var delta = value - PrevClose;
        if (delta > 0.001) return QuoteTickDirection.Up;
        if (delta < -0.001) return QuoteTickDirection.Down;
        return QuoteTickDirection.Flat;
    }

    private static QuoteTickDirection ResolveSessionDirection(double change)
    {
        if (change > 0.001) return QuoteTickDirection.Up;
        if (change < -0.001) return QuoteTickDirection.Down;
        return QuoteTickDirection.Flat;
    }

    private bool SetField<T>(ref T field, T value, [CallerMemberName] string? name = null)
    {
        // Default equality treats NaN as equal to NaN, so writing NaN over NaN is not a change.
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        field = value;
        OnPropertyChanged(name);
        return true;
    }

    /// <summary>
    /// With no subscribers, raising the event does nothing.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
