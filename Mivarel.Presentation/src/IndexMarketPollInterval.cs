using System;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// Overview index-ticker poll interval: 1s / 60s while any catalog session is trading; 5min closed; 20min when hidden.
/// </summary>
public static class IndexMarketPollInterval
{
    public static readonly TimeSpan SecondInterval = TimeSpan.FromSeconds(1);
    public static readonly TimeSpan MinuteInterval = TimeSpan.FromSeconds(60);
    public static readonly TimeSpan ClosedInterval = TimeSpan.FromMinutes(5);
    public static readonly TimeSpan BackgroundInterval = TimeSpan.FromMinutes(20);

    /// <summary>True only when the market phase explicitly reports live trading (not daily settled).</summary>
    public static bool IsLiveTrading(string? marketPhase, bool dailySettled)
    {
        // A settled flag overrides any phase text.
        if(dailySettled)
        {
            return false;
        }

        var normalized = (marketPhase ?? string.Empty).Trim().ToLowerInvariant();
        if(string.IsNullOrEmpty(normalized))
        {
            return false;
        }

        // Negative words are checked first so phases such as "pre-open break" or "closed" never
        // count as live even though they contain "open".
        if(normalized.Contains("close", StringComparison.Ordinal)
            || normalized.Contains("settled", StringComparison.Ordinal)
            || normalized.Contains("lunch", StringComparison.Ordinal)
            || normalized.Contains("break", StringComparison.Ordinal))
        {
            return false;
        }

        // Substring matching means any phase containing "open", "trading" or "auction" counts as
        // live; the short tokens must match exactly.
        return normalized.Contains("open", StringComparison.Ordinal)
            || normalized.Contains("trading", StringComparison.Ordinal)
            || normalized.Contains("auction", StringComparison.Ordinal)
            || normalized is "continuous" or "am" or "pm" or "intraday";
    }

    /// <summary>1s/1m poll cadence for one live transport tier.</summary>
    public static TimeSpan ResolveLive(IndexMarketQuoteTransportGranularity granularity)
        => granularity is IndexMarketQuoteTransportGranularity.Minute ? MinuteInterval : SecondInterval;

    /// <summary>
    /// This overload ignores granularity and always picks the one-second interval while live.
    /// </summary>
    public static TimeSpan Resolve(string? marketPhase, bool dailySettled)
        => IsLiveTrading(marketPhase, dailySettled) ? SecondInterval : ClosedInterval;

    /// <summary>When quote surfaces are hidden, use the background interval.</summary>
    public static TimeSpan Resolve(
        string? marketPhase,
        bool dailySettled,
        bool quoteSurfacesVisible)
    {
        if(!quoteSurfacesVisible)
        {
            return BackgroundInterval;
        }

        return Resolve(marketPhase, dailySettled);
    }

    /// <summary>Auto cadence: open 1s/1m, 20m background, else close interval.</summary>
    public static TimeSpan Resolve(
        bool quoteSurfacesVisible,
        bool anySessionOpen,
        IndexMarketQuoteTransportGranularity finestOpenGranularity)
    {
        if(!quoteSurfacesVisible)
        {
            return BackgroundInterval;
        }

        // The finest granularity only matters while some session is open; a hidden surface always
        // wins first.
        return anySessionOpen ? ResolveLive(finestOpenGranularity) : ClosedInterval;
    }
}
