/*
 * Immutable record pairing a fund code with its invest type, display type and rise text.
 */
namespace Mivarel.Presentation;

public sealed record LegacyBoardFilterRow(
    string Code,
    string InvestType,
    string DisplayInvestType,
    string RiseText,
    int? StrategyTypeId = null,
    string? StrategyTypeName = null);
