/*
 * Builds a stable SHA-256 content key from a deal's identifying fields, so the same deal in
 * different copies maps to one key. It also compares the remaining payload fields of two deals
 * that share a key, and formats a short summary line.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Mivarel.Application.Accounts;

/// <summary>交易内容键与载荷比较。</summary>
public static class LegacyAccountDealContentKey
{
    public static string Build(LegacyAccountDealRecord deal)
    {
        ArgumentNullException.ThrowIfNull(deal);

        // A missing NetNav gives an empty segment, so it keys differently from a net value of
        // zero, which formats as "0".
        var netNav = deal.NetNav.HasValue ? FormatDec(deal.NetNav.Value) : string.Empty;
        // The fund code is trimmed and upper-cased, so " ab1 " and "AB1" give the same key.
        // DealId, fees and remark are left out so they can vary under one key.
        var segments = new[]
        {
            deal.DealType.ToString(CultureInfo.InvariantCulture),
            (deal.FundCode ?? string.Empty).Trim().ToUpperInvariant(),
            deal.TradeDate.ToString(CultureInfo.InvariantCulture),
            FormatDec(deal.Amount),
            FormatDec(deal.Share),
            netNav,
            deal.InputType.ToString(CultureInfo.InvariantCulture)
        };

        var canonical = string.Join('|', segments);
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(canonical));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    /// <summary>同键两条记录是否应视为一致（忽略 DealId、修改时间、内部 Guid）。</summary>
    public static bool PayloadEquals(LegacyAccountDealRecord? a, LegacyAccountDealRecord? b)
    {
        // Two nulls are equal; a null and a non-null are not.
        if (a is null || b is null)
        {
            return ReferenceEquals(a, b);
        }

        return a.DealFee == b.DealFee
               && a.FeeRate == b.FeeRate
               && string.Equals(
                   (a.Remark ?? string.Empty).Trim(),
                   (b.Remark ?? string.Empty).Trim(),
                   StringComparison.Ordinal)
               && a.Data4 == b.Data4
               && a.Data5 == b.Data5
               && a.Data6 == b.Data6
               && a.SplitProp == b.SplitProp;
    }

    public static string BuildSummary(LegacyAccountDealRecord deal)
    {
        // A blank or missing fund code shows as "-".
        var fund = string.IsNullOrWhiteSpace(deal.FundCode) ? "-" : deal.FundCode.Trim();
        return $"类型{deal.DealType} {fund} {deal.TradeDate} 额{FormatDec(deal.Amount)} 份{FormatDec(deal.Share)}";
    }

    /// <summary>
    /// Keeps up to eight decimals and drops trailing zeros: 1.50m gives "1.5" and 2.000m gives "2",
    /// so equal amounts with a different scale produce the same key.
    /// </summary>
    private static string FormatDec(decimal value) =>
        value.ToString("0.########", CultureInfo.InvariantCulture);
}
