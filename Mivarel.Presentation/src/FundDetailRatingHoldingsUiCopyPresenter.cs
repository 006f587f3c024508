/*
 * Supplies the rating holdings card's header words and up/down direction words, plus a helper that
 * joins a style label and value into chip text. Each word comes from UiMessages.Get with its own
 * key and a Chinese fallback, and is fetched anew on every property read.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>评级持仓卡表头与变动方向词。</summary>
public static class FundDetailRatingHoldingsUiCopyPresenter
{
    public static string Style => UiMessages.Get("FdRatingHoldingsStyle", "风格");
    public static string Conclusion => UiMessages.Get("FdRatingHoldingsConclusion", "结论");
    public static string Dimension => UiMessages.Get("FdRatingHoldingsDimension", "维度");
    public static string Direction => UiMessages.Get("FdRatingHoldingsDirection", "方向");
    public static string Change => UiMessages.Get("FdRatingHoldingsChange", "增减");
    public static string Share => UiMessages.Get("FdRatingHoldingsShare", "占比");
    public static string Ratio => UiMessages.Get("FdRatingHoldingsRatio", "比例");
    public static string NavShare => UiMessages.Get("FdRatingHoldingsNavShare", "占净值");

    /// <summary>
    /// Four upward words followed by four downward words, each under a separate message key.
    /// </summary>
    public static string ToneUpZeng => UiMessages.Get("FdRatingHoldingsToneUpZeng", "增");
    public static string ToneUpSheng => UiMessages.Get("FdRatingHoldingsToneUpSheng", "升");
    public static string ToneUpShang => UiMessages.Get("FdRatingHoldingsToneUpShang", "上");
    public static string ToneUpJia => UiMessages.Get("FdRatingHoldingsToneUpJia", "加");
    public static string ToneDownJian => UiMessages.Get("FdRatingHoldingsToneDownJian", "减");
    public static string ToneDownJiang => UiMessages.Get("FdRatingHoldingsToneDownJiang", "降");
    public static string ToneDownXia => UiMessages.Get("FdRatingHoldingsToneDownXia", "下");
    public static string ToneDownQing => UiMessages.Get("FdRatingHoldingsToneDownQing", "清");

    /// <summary>拼接风格 chip 文本，格式为「标签 · 值」（如「风格 · 小盘」）。</summary>
    public static string FormatStyleChip(string label, string value) => label + " · " + value;
}
