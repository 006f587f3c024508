namespace Mivarel.Presentation;

/// <summary>
/// FundDetailView 下段リスト用の表示用データ。
/// </summary>
public sealed record FundDetailNavListItem(
    string DateText,
    string NavText,
    string AccNavText,
    string DayChangeText,
    string DayChangeColorHex,
    string DayRiseText,
    string DayRiseColorHex);
