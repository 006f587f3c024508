/*
 * Shortens update timestamps to their first ten characters and shows "---" for missing values.
 */
namespace Mivarel.Presentation;

public static class AccountUpdatedAtTextPresenter
{
    public static string FormatOrDash(string? updatedAt)
    {
        if (string.IsNullOrWhiteSpace(updatedAt)) return "---";
        return TruncateToYmd(updatedAt);
    }

    /// <summary>展示层：成交/估值「数据更新时间」只保留日期 <c>yyyy-MM-dd</c>。</summary>
    public static string TruncateToYmd(string updatedAt)
    {
        var s = updatedAt.Trim();
        // A trimmed value shorter than ten characters is returned whole.
        return s.Length >= 10 ? s[..10] : s;
    }
}
