/*
 * Builds the client-book table rows and a totals summary from a loaded account file. It also
 * produces updated account copies when a client's risk tolerance or off-exchange products change.
 * BuildRows skips deleted accounts and asks optional callbacks for stats and allocation. It then
 * runs the diagnosis presenter to get a severity and a headline per account, and sorts the rows.
 * BuildSummary only aggregates rows that BuildRows has already produced. WithRisk and
 * WithOtherProducts return new records through `with`, each prepending one audit entry and keeping
 * at most 50.
 */
using System.Globalization;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public static class ClientBookPresenter
{
    public static IReadOnlyList<ClientBookRow> BuildRows(
        LegacyAccountFileData? file,
        Func<LegacyAccountFileAccount, LegacyAccountOverviewStats?>? statsResolver = null,
        Func<LegacyAccountFileAccount, LegacyAccountOverviewStats, AccountAllocationSnapshot>? allocationResolver = null)
    {
        // A null file yields an empty list rather than throwing, so BuildSummary on the result
        // reports zero clients and zero AUM.
        if (file is null)
        {
            return Array.Empty<ClientBookRow>();
        }

        var rows = new List<ClientBookRow>();
        foreach (var account in file.Accounts.Where(a => !a.IsDeleted))
        {
            // Without statsResolver, stats stays null and total asset becomes 0.
            // allocationResolver is then never called, because it needs stats.
            var stats = statsResolver?.Invoke(account);
            var totalAsset = stats?.TotalAsset ?? decimal.Zero;
            var allocation = stats is null
                ? null
                : allocationResolver?.Invoke(account, stats);
            var conclusions = AccountDiagnosisPresenter.BuildConclusions(
                stats,
                account.RiskTolerance,
                account.OtherProducts,
                ema: null,
                policyNews: null,
                allocation: allocation);

            var severity = AccountDiagnosisPresenter.OverallSeverity(conclusions);
            // Real findings rank before data-gap ones, then higher severity wins; for example, a
            // data-gap Alert loses to a non-gap Warn. With no conclusions, the empty-diagnosis
            // copy is used.
            var primaryConclusion = conclusions
                .OrderBy(c => c.IsDataGap ? 1 : 0)
                .ThenByDescending(c => (int)c.Severity)
                .Select(c => c.Title)
                .FirstOrDefault() ?? ClientBookCopyPresenter.EmptyDiagnosisSummary;

            // A blank client code falls back to the numeric account ID. Amount text is always
            // invariant two-decimal, for example 1234.5 becomes "1234.50".
            rows.Add(new ClientBookRow(
                account.AccountId,
                account.Name,
                string.IsNullOrWhiteSpace(account.ClientCode)
                    ? account.AccountId.ToString()
                    : account.ClientCode,
                account.RiskTolerance,
                account.RiskTolerance.ToDisplayName(),
                totalAsset,
                totalAsset.ToString("0.00", CultureInfo.InvariantCulture),
                severity,
                primaryConclusion,
                account.AccountId == file.DefaultAccountId));
        }

        // Sorts the default account first, then larger total assets, then name ignoring case.
        return rows
            .OrderByDescending(r => r.IsDefault)
            .ThenByDescending(r => r.TotalAsset)
            .ThenBy(r => r.ClientName, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public static ClientBookSummary BuildSummary(IReadOnlyList<ClientBookRow> rows)
    {
        // Only exact Alert and Warn severities are counted; any other level adds to neither count.
        var alert = rows.Count(r => r.DiagnosisSeverity == AccountDiagnosisSeverity.Alert);
        var warn = rows.Count(r => r.DiagnosisSeverity == AccountDiagnosisSeverity.Warn);
        var unspecified = rows.Count(r => r.RiskTolerance == ClientRiskTolerance.Unspecified);
        var totalAum = rows.Sum(r => r.TotalAsset);
        return new ClientBookSummary(
            rows.Count,
            totalAum,
            totalAum.ToString("0.00", CultureInfo.InvariantCulture),
            alert,
            warn,
            unspecified);
    }

    /// <summary>在账户审计日志开头插入一条改评估审计，不改持仓。</summary>
    public static LegacyAccountFileAccount WithRisk(
        LegacyAccountFileAccount account,
        ClientRiskTolerance risk,
        string? auditActor = null)
    {
        ArgumentNullException.ThrowIfNull(account);

        // Copies the log so the caller's account keeps its original list; a null log starts empty.
        var audit = new List<string>(account.AuditLog ?? Array.Empty<string>());
        // The timestamp is local machine time at minute precision.
        var at = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        var actor = string.IsNullOrWhiteSpace(auditActor)
            ? ClientBookCopyPresenter.DefaultAuditActor
            : auditActor.Trim();
        // The newest entry goes first, so trimming from index 50 drops the oldest ones. For
        // example, 50 existing entries become 51, and the last one is removed.
        audit.Insert(0, ClientBookCopyPresenter.FormatSetRiskAudit(at, actor, risk.ToDisplayName()));
        const int auditRetention = 50;
        if (audit.Count > auditRetention)
        {
            audit.RemoveRange(auditRetention, audit.Count - auditRetention);
        }

        // Only risk tolerance and the audit log change; holdings are carried over unchanged by the
        // `with` copy.
        return account with
        {
            RiskTolerance = risk,
            AuditLog = audit,
        };
    }

    /// <summary>在账户审计日志开头插入一条场外持仓审计，不改场内持仓。</summary>
    public static LegacyAccountFileAccount WithOtherProducts(
        LegacyAccountFileAccount account,
        IReadOnlyList<LegacyOtherProductHolding> products,
        string? auditActor = null)
    {
        ArgumentNullException.ThrowIfNull(account);

        var audit = new List<string>(account.AuditLog ?? Array.Empty<string>());
        var at = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        var actor = string.IsNullOrWhiteSpace(auditActor)
            ? ClientBookCopyPresenter.DefaultAuditActor
            : auditActor.Trim();
        // The audit entry records only how many products were set, not their contents; an empty
        // list records zero.
        audit.Insert(0, ClientBookCopyPresenter.FormatUpdateOtherProductsAudit(at, actor, products.Count));
        const int auditRetention = 50;
        if (audit.Count > auditRetention)
        {
            audit.RemoveRange(auditRetention, audit.Count - auditRetention);
        }

        // Replaces the whole off-exchange product list with the given one.
        return account with
        {
            OtherProducts = products,
            AuditLog = audit,
        };
    }
}
