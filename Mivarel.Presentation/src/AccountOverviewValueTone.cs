/*
 * Three tones numbered 0 to 2, with Neutral as the default.
 */
namespace Mivarel.Presentation;

/// <summary>概览数值涨跌着色。</summary>
public enum AccountOverviewValueTone
{
    Neutral,
    Up,
    Down
}
