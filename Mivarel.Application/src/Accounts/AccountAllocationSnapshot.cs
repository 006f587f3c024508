/*
 * Immutable records describe an account's allocation: wealth split into cash, fund and
 * other-product values, equity and fixed-income ranges, per-risk-bucket exposures and fund
 * concentration figures. A static class holds one equity tolerance constant.
 */
namespace Mivarel.Application.Accounts;

/// <summary>
/// Each bucket entry carries its own equity minimum and maximum beside its market value and share
/// of wealth.
/// </summary>
public sealed record AccountRiskBucketExposure(
    AccountRiskBucket Bucket,
    decimal MarketValue,
    decimal PctOfWealth,
    decimal EquityMinPct,
    decimal EquityMaxPct);

public sealed record AccountConcentrationSnapshot(
    string? Top1FundCode,
    decimal Top1PctOfWealth,
    decimal Top5PctOfFund,
    decimal Hhi,
    decimal EffectiveHoldings,
    int HeldCount);

public sealed record AccountAllocationSnapshot(
    decimal TotalWealth,
    decimal CashMarketValue,
    decimal FundMarketValue,
    decimal OtherProductMarketValue,
    decimal KnownFundMarketValue,
    decimal UnknownFundMarketValue,
    decimal EquityMinPct,
    decimal EquityMaxPct,
    decimal FixedIncomeCashMinPct,
    decimal FixedIncomeCashMaxPct,
    decimal ClassificationCoveragePct,
    IReadOnlyList<AccountRiskBucketExposure> Buckets,
    AccountConcentrationSnapshot Concentration);

public static class AccountAllocationBands
{
    public const decimal EquityTolerancePct = 5m;
}
