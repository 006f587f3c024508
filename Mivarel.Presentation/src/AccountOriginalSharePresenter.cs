/*
 * Builds the original-share dialog as ordered label/value rows: fund, displayed share, auto-carry
 * delta, ledger share, and an optional carried-through date. Ledger share is derived, not passed
 * in. The row kind lets the view treat the fund, ledger and date rows apart from plain share rows.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application;
using Mivarel.Application.Accounts;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public enum AccountOriginalShareRowKind
{
    Fund,
    Share,
    CarriedThrough,
    LedgerShare,
}

public sealed record AccountOriginalShareRow(
    string Label,
    string Value,
    AccountOriginalShareRowKind Kind = AccountOriginalShareRowKind.Share);

/// <summary>
/// 「查看原始份额」对话框纯数据：基金、展示份额、结转增量、账本原始份额，以及可选的推算截至日期。
/// </summary>
public static class AccountOriginalSharePresenter
{
    public static string Note => AccountOriginalShareCopyPresenter.Note;

    public static IReadOnlyList<AccountOriginalShareRow> Build(
        string fundCode,
        string fundName,
        decimal displayShare,
        decimal autoCarryDelta,
        string carriedThrough,
        Func<decimal, string>? formatShare = null)
    {
        formatShare ??= static value => AccountNumberFormat.Share(value, 2);
        // For example, displayShare 1000.50 with autoCarryDelta 0.50 gives a ledger share of
        // 1000.00.
        var ledgerShare = displayShare - autoCarryDelta;
        var fundLabel = BuildFundLabel(fundCode, fundName);
        var rows = new List<AccountOriginalShareRow>(5)
        {
            new(AccountOriginalShareCopyPresenter.LabelFund, fundLabel, AccountOriginalShareRowKind.Fund),
            new(AccountOriginalShareCopyPresenter.LabelDisplayShare, formatShare(displayShare)),
            new(AccountOriginalShareCopyPresenter.LabelAutoCarryDelta, "+" + formatShare(autoCarryDelta)),
            new(AccountOriginalShareCopyPresenter.LabelLedgerShare, formatShare(ledgerShare), AccountOriginalShareRowKind.LedgerShare),
        };
        // A blank or whitespace-only date adds no row, so the result has four or five entries; a
        // kept date is trimmed.
        if (!string.IsNullOrWhiteSpace(carriedThrough))
        {
            rows.Add(new(AccountOriginalShareCopyPresenter.LabelCarriedThrough, carriedThrough.Trim(), AccountOriginalShareRowKind.CarriedThrough));
        }

        return rows;
    }

    private static string BuildFundLabel(string? fundCode, string? fundName)
    {
        // An empty code falls back to the name, then to "---". A name equal to the code (ordinal)
        // is not repeated, so ("A1", "A1") gives "A1" while ("A1", "Growth") gives "A1 Growth".
        var code = (fundCode ?? string.Empty).Trim();
        var name = (fundName ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return name.Length > 0 ? name : "---";
        }

        return name.Length > 0 && !string.Equals(name, code, StringComparison.Ordinal)
            ? $"{code} {name}"
            : code;
    }
}
