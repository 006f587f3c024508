namespace Mivarel.Presentation;

/// <summary>
/// Tracks the last measured text and size of the reusable hover bubble so the overlay can skip
/// remeasuring metrics while scrubbing without the presenter owning the measurement itself.
/// </summary>
public sealed class FundDetailTrendHoverBubbleCacheState
{
    public string Text { get; private set; } = string.Empty;

    public double Width { get; private set; }

    public double Height { get; private set; }

    /// <summary>
    /// A zero size forces measuring even when the text is unchanged, so a freshly cleared cache
    /// always measures.
    /// </summary>
    public bool NeedsMeasure(string text)
        => !string.Equals(text, Text, StringComparison.Ordinal) || Width <= 0d || Height <= 0d;

    public bool IsTextChanged(string text)
        => !string.Equals(text, Text, StringComparison.Ordinal);

    public void SetMeasured(string text, double width, double height)
    {
        Text = text;
        Width = width;
        Height = height;
    }

    public void Clear()
    {
        Text = string.Empty;
        Width = 0d;
        Height = 0d;
    }
}
