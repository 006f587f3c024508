/*
 * Builds XAML text for one overlay table cell. Each helper returns an attribute fragment or
 * binding, and BuildCellXaml splices them into a Border wrapping a TextBlock.
 */
namespace Mivarel.Presentation;

public static class ChromeOverlayTemplateCellPresenter
{
    /// <summary>
    /// Null binds to the row's Seq. Otherwise the path goes under Item, so "Name" gives "{Binding
    /// Item.Name}".
    /// </summary>
    public static string ResolveBinding(string? bindingPath) =>
        bindingPath == null ? "{Binding Seq}" : "{Binding Item." + bindingPath + "}";

    /// <summary>
    /// Fragments start with a space because BuildCellXaml places them directly after the previous
    /// attribute. Empty means the attribute is omitted.
    /// </summary>
    public static string ResolveFontFamilyAttr(bool isNumeric) =>
        isNumeric ? " FontFamily=\"{StaticResource MivarelFontFamilyNumeric}\"" : string.Empty;

    public static string ResolveTrimmingAttr(bool ellipsis) =>
        ellipsis ? " TextTrimming=\"CharacterEllipsis\"" : string.Empty;

    /// <summary>
    /// Left yields no attribute, leaving the TextBlock default.
    /// </summary>
    public static string ResolveTextAlignmentAttr(ChromeOverlayTableAlign align) =>
        align switch
        {
            ChromeOverlayTableAlign.Center => " TextAlignment=\"Center\"",
            ChromeOverlayTableAlign.Right => " TextAlignment=\"Right\"",
            _ => string.Empty,
        };

    /// <summary>
    /// Only column 0 draws a left edge, so neighbouring cells do not double the vertical line:
    /// column 0 gives "1,0,1,1" and column 2 gives "0,0,1,1".
    /// </summary>
    public static string ResolveBorderThickness(int columnIndex)
    {
        var left = columnIndex == 0 ? 1 : 0;
        return $"{left},0,1,1";
    }

    /// <summary>
    /// Expects the fragments already built by the helpers above, with their leading spaces. Binding
    /// and alignment name are inserted verbatim into quoted attributes.
    /// </summary>
    public static string BuildCellXaml(
        int columnIndex,
        string binding,
        string horizontalAlignmentName,
        string fontFamilyAttr,
        string textAlignmentAttr,
        string trimmingAttr)
    {
        var borderThickness = ResolveBorderThickness(columnIndex);
        return
            $"<Border Grid.Column=\"{columnIndex}\" BorderBrush=\"#30343B\" BorderThickness=\"{borderThickness}\">\n" +
            $"  <TextBlock Margin=\"4,0\"{fontFamilyAttr} VerticalAlignment=\"Center\" HorizontalAlignment=\"{horizontalAlignmentName}\"{textAlignmentAttr} TextWrapping=\"NoWrap\"{trimmingAttr} Text=\"{binding}\" />\n" +
            "</Border>";
    }
}
