/*
 * Immutable record carrying both legs of a conversion between two funds; each leg's deal fee
 * defaults to zero.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyConvertDealRequest(
    string OutFundCode,
    string InFundCode,
    int TradeDate,
    decimal OutShare,
    decimal OutUnitNav,
    decimal OutAmount,
    decimal InShare,
    decimal InUnitNav,
    decimal InAmount,
    decimal OutDealFee = 0m,
    decimal InDealFee = 0m);
