/*
 * Estimates grid text width, counting chars up to 127 as one column and every other UTF-16 char as
 * two, and cuts text to a width with a trailing ellipsis.
 */
namespace Mivarel.Presentation;

/// <summary>详情 DataGrid 文本宽度计量（平台无关）。</summary>
public static class FundDetailDisplayWidthPresenter
{
    public static int Measure(string text)
    {
        var width = 0;
        foreach (var c in text)
        {
            width += c <= 127 ? 1 : 2;
        }

        return width;
    }

    public static string Truncate(string text, int width)
    {
        if (width <= 1)
        {
            return "…";
        }

        var buffer = new List<char>();
        var used = 0;
        foreach (var c in text)
        {
            var charWidth = c <= 127 ? 1 : 2;
            // One column is kept for the ellipsis, which is always appended: "ab中" at width 4
            // gives "ab…".
            if (used + charWidth > width - 1)
            {
                break;
            }

            buffer.Add(c);
            used += charWidth;
        }

        buffer.Add('…');
        return new string(buffer.ToArray());
    }
}
