using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>One diagnosis conclusion: a severity-tagged, advice-bearing record.
/// <paramref name="Dimension"/> is the key of the diagnosed dimension;
/// <paramref name="RelatedFunds"/> carries the specific funds behind a
/// fund-related conclusion; <paramref name="IsDataGap"/> marks a conclusion
/// that reports absent data rather than a valid result. Each conclusion may
/// carry a typed <paramref name="ActionKind"/> with its
/// <paramref name="ActionPayload"/> and <paramref name="ActionLabel"/>.</summary>
public sealed record AccountDiagnosisConclusion(string Dimension, AccountDiagnosisSeverity Severity, string Title,
                                                string Advice, bool IsDataGap = false,
                                                IReadOnlyList<AccountDiagnosisRelatedFund>? RelatedFunds = null,
                                                AccountDiagnosisActionKind ActionKind = AccountDiagnosisActionKind.None,
                                                AccountDiagnosisActionPayload? ActionPayload = null,
                                                string? ActionLabel = null);
