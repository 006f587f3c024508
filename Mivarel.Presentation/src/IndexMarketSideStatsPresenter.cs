/*
 * Turns raw index quote numbers into display text and visibility flags for a side stats panel.
 * Build formats each usable value to two decimals, or to an empty string when it is missing, and
 * pairs it with a matching Has flag. It derives change, percent, direction and amplitude from the
 * previous close. The view record then combines those flags into row visibility through
 * IsRowVisible. Volume and amount text are formatted by IndexMarketCrosshairPresenter, and either
 * can be blanked by the suppression flags.
 */
namespace Mivarel.Presentation;

public sealed record IndexMarketSideStatsView(
    string LatestText,
    string ChangeText,
    string PctText,
    QuoteTickDirection Direction,
    string OpenText,
    bool HasOpen,
    string HighText,
    bool HasHigh,
    string LowText,
    bool HasLow,
    string PrevCloseText,
    bool HasPrevClose,
    string VolumeText,
    bool HasVolume,
    string AmountText,
    bool HasAmount,
    string AmplitudeText,
    bool HasAmplitude)
{
    /// <summary>
    /// The hero flags depend on Build leaving text empty for missing values, so an empty string is
    /// the only signal that a value is absent.
    /// </summary>
    public bool HasHeroLatest => !string.IsNullOrEmpty(LatestText);
    public bool HasHeroChange => !string.IsNullOrEmpty(ChangeText);
    public bool HasHeroPct => !string.IsNullOrEmpty(PctText);

    /// <summary>开 | 高</summary>
    public bool ShowOpenHighRow => IndexMarketSideStatsPresenter.IsRowVisible(HasOpen, HasHigh);

    /// <summary>低 | 昨</summary>
    public bool ShowLowPrevRow => IndexMarketSideStatsPresenter.IsRowVisible(HasLow, HasPrevClose);

    /// <summary>量 | 幅</summary>
    public bool ShowVolumeAmpRow => IndexMarketSideStatsPresenter.IsRowVisible(HasVolume, HasAmplitude);

    /// <summary>额横占整行（与 Volume/Amplitude 分属两行）</summary>
    public bool ShowAmountRow => HasAmount;
}

public static class IndexMarketSideStatsPresenter
{
    /// <summary>
    /// Zero, negative values, NaN and infinities all count as missing, so a quote of exactly 0 is
    /// hidden rather than shown as 0.00.
    /// </summary>
    public static bool HasValue(double value) =>
        double.IsFinite(value) && value > 0;

    /// <summary>左右双格：至少一侧有值则整行显示。</summary>
    public static bool IsRowVisible(bool leftHas, bool rightHas) =>
        leftHas || rightHas;

    public static double? ComputeAmplitude(double high, double low, double prevClose)
    {
        // A bar with high below low is rejected. Example: high 3050, low 3000 and prevClose 3020
        // give 50 / 3020 * 100 ≈ 1.6556, which Build shows as "1.66%".
        if (!HasValue(prevClose) || !HasValue(high) || !HasValue(low) || high < low)
            return null;
        return (high - low) / prevClose * 100d;
    }

    /// <param name="volumeSuppressed">为 true 时抑制成交量展示。</param>
    public static IndexMarketSideStatsView Build(
        double latest,
        double prevClose,
        double open,
        double high,
        double low,
        double volume,
        double amount,
        bool amountSuppressed = false,
        bool volumeSuppressed = false)
    {
        var latestText = HasValue(latest) ? latest.ToString("0.00") : string.Empty;
        var changeText = string.Empty;
        var pctText = string.Empty;
        var direction = QuoteTickDirection.Flat;
        // Change needs both values. Otherwise the texts stay empty and the direction stays Flat,
        // so HasHeroChange and HasHeroPct are false.
        if (HasValue(prevClose) && HasValue(latest))
        {
            var change = latest - prevClose;
            var pct = change / prevClose * 100d;
            // The three format sections cover positive, negative and zero values. A nonzero change
            // that rounds to zero uses the zero section, so -0.001 prints as "0.00".
            changeText = change.ToString("+0.00;-0.00;0.00");
            pctText = pct.ToString("+0.00;-0.00;0.00") + "%";
            // The ±0.001 dead band keeps near-zero moves Flat. Example: latest 3000.0005 against
            // prevClose 3000 gives a change of 0.0005, which stays Flat.
            direction = change > 0.001 ? QuoteTickDirection.Up : change < -0.001 ? QuoteTickDirection.Down : QuoteTickDirection.Flat;
        }

        var amplitude = ComputeAmplitude(high, low, prevClose);
        return new IndexMarketSideStatsView(
            latestText,
            changeText,
            pctText,
            direction,
            HasValue(open) ? open.ToString("0.00") : string.Empty,
            HasValue(open),
            HasValue(high) ? high.ToString("0.00") : string.Empty,
            HasValue(high),
            HasValue(low) ? low.ToString("0.00") : string.Empty,
            HasValue(low),
            HasValue(prevClose) ? prevClose.ToString("0.00") : string.Empty,
            HasValue(prevClose),
            !volumeSuppressed && HasValue(volume) ? IndexMarketCrosshairPresenter.FormatVolume(volume) : string.Empty,
            !volumeSuppressed && HasValue(volume),
            !amountSuppressed && HasValue(amount) ? IndexMarketCrosshairPresenter.FormatAmount(amount) : string.Empty,
            !amountSuppressed && HasValue(amount),
            amplitude is { } a ? a.ToString("0.00") + "%" : string.Empty,
            amplitude.HasValue);
    }
}
