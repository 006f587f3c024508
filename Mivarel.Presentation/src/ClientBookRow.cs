/*
 * One display row per client, carrying raw values alongside preformatted text and the diagnosis
 * headline.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public sealed record ClientBookRow(
    int AccountId,
    string ClientName,
    string ClientCode,
    ClientRiskTolerance RiskTolerance,
    string RiskDisplayName,
    decimal TotalAsset,
    string TotalAssetText,
    AccountDiagnosisSeverity DiagnosisSeverity,
    string DiagnosisSummary,
    bool IsDefault);
