/*
 * Holding record whose quantity, unit, status and remark default to zero or empty when omitted.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyOtherProductHolding(
    string ProductId,
    OtherProductKind Kind,
    string Name,
    decimal CostAmount,
    decimal MarketValue,
    decimal Quantity = 0m,
    string Unit = "",
    string Status = "",
    string Remark = "");
