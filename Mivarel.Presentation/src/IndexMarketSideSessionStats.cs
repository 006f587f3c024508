namespace Mivarel.Presentation;

/// <summary>
/// Immutable session statistics derived from minute bars and daily/live fallbacks.
/// </summary>
/// <param name="Open">Session open price.</param>
/// <param name="High">Session high price.</param>
/// <param name="Low">Session low price.</param>
/// <param name="Volume">Session volume.</param>
/// <param name="Amount">Session amount.</param>
/// <param name="Last">Latest price.</param>
public sealed record IndexMarketSideSessionStats(
    double Open,
    double High,
    double Low,
    double Volume,
    double Amount,
    double Last);
