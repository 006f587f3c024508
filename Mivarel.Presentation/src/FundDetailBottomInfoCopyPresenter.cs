/*
 * Exposes localized labels for the rating and score fields of the bottom-info area. Each property
 * calls UiMessages.Get with a resource key and a Chinese text on every read, so a change in what
 * UiMessages returns shows up on the next read.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>详情底部其他信息文案（经 <see cref="UiMessages"/> 本地化）。</summary>
public static class FundDetailBottomInfoCopyPresenter
{
    public static string TenureStar => UiMessages.Get("FundDetailBottomInfoTenureStar", "任期星级");
    public static string CompositeScore => UiMessages.Get("FundDetailBottomInfoCompositeScore", "综合分");
    public static string PeerPercentile => UiMessages.Get("FundDetailBottomInfoPeerPercentile", "同类分位");
    public static string AnnualReturn => UiMessages.Get("FundDetailBottomInfoAnnualReturn", "年化回报");
    public static string MaxDrawdown => UiMessages.Get("FundDetailBottomInfoMaxDrawdown", "最大回撤");
    public static string RatingDate => UiMessages.Get("FundDetailBottomInfoRatingDate", "评级日");
    /// <summary>
    /// Unlike the other labels, the text passed here is the Latin word, not Chinese.
    /// </summary>
    public static string Sharpe => UiMessages.Get("FundDetailBottomInfoSharpe", "Sharpe");
}
