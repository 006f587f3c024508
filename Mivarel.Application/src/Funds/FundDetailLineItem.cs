/*
 * Carries one fund detail row as preformatted text, with a raw weight percentage and share count
 * kept numeric.
 */
namespace Mivarel.Application.Funds;


/// <summary>
/// Rank, label and value are required; other columns default to null when a row lacks them.
/// </summary>
public sealed record FundDetailLineItem(
    string RankText,
    string LabelText,
    string ValueText,
    string? CodeText = null,
    string? QuantityText = null,
    string? AmountText = null,
    string? AmountDeltaText = null,
    string? ValueDeltaText = null,
    string? SecondaryRatioText = null,
    string? TertiaryRatioText = null,
    string? QuantityDeltaText = null,
    double? NavWeightPct = null,
    decimal? SharesRaw = null,
    string? LastPriceText = null,
    string? ChangeText = null,
    string? ChangePctText = null,
    string? ContributionRateText = null,
    string? PrevCloseText = null,
    string? OpenText = null,
    string? CurrentMvText = null);
