/*
 * Immutable label–value pair holding one holdings metric tile's display text.
 */
namespace Mivarel.Presentation;

public sealed record FundDetailHoldingsMetricTile(string Label, string Value);
