/*
 * Four poll outcomes; Noop is member 0 and so the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 历史清单自愈诊断一次轮询的结果。
/// </summary>
public enum HistManifestDiagnosticHealPollKind
{
    Noop,
    Progress,
    Aligned,
    Expired
}
