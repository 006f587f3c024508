/*
 * Trims display text and turns null, empty or whitespace-only values into null.
 */
namespace Mivarel.Application;

/// <summary>宽表/JSON 展示层文本收口：trim 与缺省。</summary>
public static class DisplayTextNormalizer
{
    public static string? NormalizeOrNull(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }
}
