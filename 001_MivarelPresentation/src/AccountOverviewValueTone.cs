namespace Mivarel.Presentation;

/// <summary>账户概览数值的涨跌着色。</summary>
public enum AccountOverviewValueTone
{
    Neutral,
    Up,
    Down
}
