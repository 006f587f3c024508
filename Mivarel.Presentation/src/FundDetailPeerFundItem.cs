/*
 * Immutable display row for one peer fund, with preformatted texts, a current-fund flag and
 * default color hex strings.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 同类型基金の一覧表示用データ。
/// </summary>
public sealed record FundDetailPeerFundItem(
    string Code,
    string Name,
    string LatestNavText,
    string DayRiseText,
    string ExtraText,
    bool IsCurrent = false,
    string DayRiseColorHex = "#F0F0F0",
    string ExtraColorHex = "#D4AF37")
{
    public string CodeDisplayText => Code;
}
