namespace Mivarel.Presentation;

/// <summary>
/// 评级列表列的文字对齐。
/// </summary>
public enum FundRatingTextAlignment
{
    Left,
    Center,
    Right
}
