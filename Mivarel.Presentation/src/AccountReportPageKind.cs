/*
 * Seven pages numbered 0 to 6, with Valuation as the default.
 */
namespace Mivarel.Presentation;

/// <summary>账户报告的页面。</summary>
public enum AccountReportPageKind
{
    Valuation,
    Period,
    Curve,
    Diagnosis,
    Recommendation,
    Assets,
    Nav
}
