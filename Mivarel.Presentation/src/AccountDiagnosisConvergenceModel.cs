/*
 * Records for a diagnosis action button: its kind, its label, and an optional payload whose fields
 * all default to null.
 */
using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 诊断动作按钮携带的上下文。
/// </summary>
public sealed record AccountDiagnosisActionPayload(
    string? FundCode = null,
    string? FundName = null,
    IReadOnlyList<string>? FundCodes = null,
    ClientRiskTolerance? TargetRisk = null,
    string? SectionTag = null,
    string? RebalanceDraftId = null);

/// <summary>
/// Payload defaults to null, so kind and label alone are enough to build an action.
/// </summary>
public sealed record AccountDiagnosisAction(
    AccountDiagnosisActionKind Kind,
    string Label,
    AccountDiagnosisActionPayload? Payload = null);
