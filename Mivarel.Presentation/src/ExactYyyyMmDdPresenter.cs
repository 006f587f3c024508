/*
 * Trims the text and parses it only in the exact yyyy-MM-dd layout with invariant culture. Null,
 * blank or any other layout returns false, with date left at default.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>严格 <c>yyyy-MM-dd</c> 解析，与界面「首发日」「截至」等输入/导出字段一致。</summary>
public static class ExactYyyyMmDdPresenter
{
    public static bool TryParse(string? text, out DateTime date)
    {
        date = default;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        return DateTime.TryParseExact(
            text.Trim(),
            "yyyy-MM-dd",
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out date);
    }
}
