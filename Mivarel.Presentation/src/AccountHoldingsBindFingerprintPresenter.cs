/*
 * Builds a string fingerprint of a position list, so rebinding can be skipped when the rows are
 * unchanged. It is the row count followed by, for each row, the code, market value, quantity and a
 * summary flag, in list order. A null list and an empty list both give an empty string.
 */
using System.Text;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 账户持仓行集合指纹（纯逻辑，可单测）。
/// </summary>
public static class AccountHoldingsBindFingerprintPresenter
{
    public static string Compute(IReadOnlyList<AccountPositionItem>? positions)
    {
        if (positions == null || positions.Count == 0)
        {
            return string.Empty;
        }

        var sb = new StringBuilder(positions.Count * 28);
        sb.Append(positions.Count);
        foreach (var p in positions)
        {
            // The decimals are appended with the current culture's formatting, so the fingerprint
            // is only comparable within the same culture.
            sb.Append('|')
                .Append(p.FundCode ?? string.Empty)
                .Append(':')
                .Append(p.MarketValue)
                .Append(':')
                .Append(p.Quantity)
                .Append(':')
                .Append(p.IsSummaryRow ? '1' : '0');
        }

        return sb.ToString();
    }
}
