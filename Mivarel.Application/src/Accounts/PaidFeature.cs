namespace Mivarel.Application.Accounts;

/// <summary>付费功能（需登录后由后台设置）。</summary>
public enum PaidFeature
{
    /// <summary>
    /// The feature order sets the implicit ints, so append new features at the end.
    /// </summary>
    MarketTrend,      // 大势感知
    AccountDiagnosis, // 健康诊断（必备降级 +「诊断规则设置」）
    AccountMulti,     // 多账户
    IndexAiReadout,       // 指数作战板 AI 简读（beta）
    RiskPortfolio,    // 风险模型组合（财报扫雷 + IPS）；对齐 ClientMoneyDontsView.PaidFeaturePolicy + /money/account/rule
}
