/*
 * Supplies the display strings for the market de-risk feature. Each property is expression-bodied,
 * so every read calls UiMessages.Get again with a fixed key and a Chinese default text. The two
 * Format methods insert their arguments with the invariant culture. TrendDeRiskPolicy builds its
 * Ordinal role sets from these role names when that type is initialized, so sleeve Role values
 * match only if they equal the strings returned at that moment.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 大盘中期风控的固定白名单文案，经 <see cref="UiMessages"/> 懒加载（纯 BCL，不依赖 UI 框架）。
/// </summary>
public static class TrendDeRiskCopyPresenter
{
    // ---- 原因文案 ----
    public static string MarketConclusionMissing => UiMessages.Get("TrendDeRiskMarketConclusionMissing", "大盘结论缺失");

    // ---- 风险池 9 类角色名 ----
    public static string CreditBondEnhance => UiMessages.Get("TrendDeRiskCreditBondEnhance", "信用债增强");
    /// <summary>
    /// ActiveEquity, ThemeSatellite, BalancedEquity, BalancedSupplement, BroadIndex and
    /// HybridEnhance belong to the policy's equity role set, so sleeves with these roles are scaled
    /// down on de-risk.
    /// </summary>
    public static string ActiveEquity => UiMessages.Get("TrendDeRiskActiveEquity", "主动权益");
    public static string ThemeSatellite => UiMessages.Get("TrendDeRiskThemeSatellite", "主题卫星");
    public static string BalancedEquity => UiMessages.Get("TrendDeRiskBalancedEquity", "均衡权益");
    public static string BalancedSupplement => UiMessages.Get("TrendDeRiskBalancedSupplement", "均衡补充");
    public static string BroadIndex => UiMessages.Get("TrendDeRiskBroadIndex", "宽基指数");
    public static string HybridEnhance => UiMessages.Get("TrendDeRiskHybridEnhance", "混合增强");
    /// <summary>
    /// CashBuffer and MoneyBase, together with CreditBondEnhance above, belong to the policy's
    /// fixed-income role set, which can absorb the amount cut from equity.
    /// </summary>
    public static string CashBuffer => UiMessages.Get("TrendDeRiskCashBuffer", "现金缓冲");
    public static string MoneyBase => UiMessages.Get("TrendDeRiskMoneyBase", "货币底仓");

    // ---- 市场组合 4 类主分工名 ----
    public static string RotationEquity => UiMessages.Get("TrendDeRiskRotationEquity", "轮动权益");
    /// <summary>
    /// RateBond, FixedIncomePlus and Money are fixed-income roles; RotationEquity, above, is an
    /// equity role.
    /// </summary>
    public static string RateBond => UiMessages.Get("TrendDeRiskRateBond", "利率债");
    public static string FixedIncomePlus => UiMessages.Get("TrendDeRiskFixedIncomePlus", "固收+");
    public static string Money => UiMessages.Get("TrendDeRiskMoney", "货币");

    // ---- 触发 / 未触发原因文案 ----
    public static string FormatTriggered(string down, string broken)
        => string.Format(System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("TrendDeRiskFormatTriggered", "大盘处于下跌通道且跌破 EMA377（通道={0}，破377={1}）"),
            down, broken);
    /// <summary>
    /// {0} and {1} receive the trimmed flag values after Describe, so a blank flag shows as a dash
    /// instead of an empty gap.
    /// </summary>
    public static string FormatNotTriggered(string downDesc, string brokenDesc)
        => string.Format(System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("TrendDeRiskFormatNotTriggered", "大盘未同时满足「下跌通道 + 跌破 EMA377」（通道={0}，破377={1}）"),
            downDesc, brokenDesc);
}
