using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指标 / 画线参数弹窗用户可见文案与内部常量（显示值由消费端样式承载，本字符串不含 <c>= 5</c> 拼接）。
/// </summary>
public static class IndexMarketIndicatorParamCopyPresenter
{
    /// <summary>左侧列表与主标题共用前缀 <c>指标</c>。</summary>
    public static string Indicator => UiMessages.Get("IndexMarketIndicatorParamIndicator", "指标");

    /// <summary>SMA 简明说明 + 推荐值（多行，避免文档级长描述）。</summary>
    public static string MaSmaDesc => UiMessages.Get(
        "IndexMarketIndicatorParamMaSmaDesc",
        "指标说明：主图均线为收盘价的简单移动平均线（SMA）。\n建议参数：5 / 10 / 30。");

    /// <summary>EMA 简明说明 + 推荐值（多行）。</summary>
    public static string MaEmaDesc => UiMessages.Get(
        "IndexMarketIndicatorParamMaEmaDesc",
        "指标说明：主图指数移动平均线（EMA）。\n建议参数：5 / 10 / 20。可与 SMA 同时显示。");

    /// <summary>布林带简明说明（中轨 + 上下轨）。</summary>
    public static string BollDesc => UiMessages.Get(
        "IndexMarketIndicatorParamBollDesc",
        "指标说明：布林带由中轨与上下轨组成，默认周期 20、倍数 2。");

    /// <summary>样式区统一提示（MA/BOLL 等通用）。</summary>
    public static string StyleDefaultHint => UiMessages.Get(
        "IndexMarketIndicatorParamStyleDefaultHint",
        "样式沿用默认配色，本轮无需调整。");

    /// <summary>布林带倍数字段短标签。</summary>
    public static string Multiplier => UiMessages.Get("IndexMarketIndicatorParamMultiplier", "倍数");

    /// <summary>MACD 快线短标签。</summary>
    public static string MacdFastShort => UiMessages.Get("IndexMarketIndicatorParamMacdFastShort", "快线");

    /// <summary>MACD 慢线短标签。</summary>
    public static string MacdSlowShort => UiMessages.Get("IndexMarketIndicatorParamMacdSlowShort", "慢线");

    /// <summary>统一的「长度」短标签；值由消费端以 <c>= {n}</c> 渲染。</summary>
    public static string Length => UiMessages.Get("IndexMarketIndicatorParamLength", "长度");

    /// <summary>不透明度短标签。</summary>
    public static string Opacity => UiMessages.Get("IndexMarketIndicatorParamOpacity", "不透明度");

    /// <summary>厚度短标签。</summary>
    public static string Thickness => UiMessages.Get("IndexMarketIndicatorParamThickness", "厚度");

    /// <summary>线条样式短标签。</summary>
    public static string LineStyle => UiMessages.Get("IndexMarketIndicatorParamLineStyle", "线条样式");
}
