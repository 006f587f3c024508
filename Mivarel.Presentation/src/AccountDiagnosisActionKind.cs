/*
 * Nine button kinds numbered 0 to 8, with None as the default value.
 */
namespace Mivarel.Presentation;

/// <summary>账户诊断结论附带的操作按钮。</summary>
public enum AccountDiagnosisActionKind
{
    None,
    RefreshAccount,
    ViewPortfolio,
    ViewDetail,
    DrillDownFund,
    ReduceExposure,
    ChangeRiskProfile,
    FillMissingNav,
    ViewMarket
}
