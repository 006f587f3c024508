/*
 * Holds optional override text. HasText is false for null and empty, but whitespace-only text
 * still counts as text.
 */
namespace Mivarel.Presentation;

public sealed class FundDetailTrendDynamicOverrideState
{
    public string? Text { get; private set; }

    public bool HasText => !string.IsNullOrEmpty(Text);

    public void Set(string? text) => Text = text;

    public void Clear() => Text = null;
}
