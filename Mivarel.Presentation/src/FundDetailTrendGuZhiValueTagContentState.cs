/*
 * Caches the text of a value tag and the size last measured for it, so a caller can skip measuring
 * when nothing has changed.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Duration avg 估值尾值标签的内容缓存；尺寸由 ViewModel 注入，不在 Presentation 测量 Avalonia Typeface。
/// </summary>
public sealed class FundDetailTrendGuZhiValueTagContentState
{
    /// <summary>
    /// Text is what should be shown, and LastMeasuredText is the text that Width and Height belong
    /// to. The two can differ until SetMeasured is called.
    /// </summary>
    public string Text { get; set; } = string.Empty;

    public string LastMeasuredText { get; private set; } = string.Empty;

    public double Width { get; private set; }

    public double Height { get; private set; }

    public bool HasText => !string.IsNullOrEmpty(Text);

    public bool IsMeasuredTextChanged(string text) => !string.Equals(text, LastMeasuredText, StringComparison.Ordinal);

    /// <summary>
    /// A measure is needed when the text differs by ordinal comparison, or when either stored size
    /// is zero or negative, as after Clear.
    /// </summary>
    public bool NeedsMeasure(string text) =>
        IsMeasuredTextChanged(text) || Width <= 0d || Height <= 0d;

    public void SetMeasured(string text, double width, double height)
    {
        LastMeasuredText = text;
        Width = width;
        Height = height;
    }

    public void Clear()
    {
        Text = string.Empty;
        LastMeasuredText = string.Empty;
        Width = 0d;
        Height = 0d;
    }
}
