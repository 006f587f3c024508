/*
 * Turns FundAnnouncementListRow values into display rows for the list. BuildDisplayRows applies
 * the content-type filter, then the keyword search, and maps the surviving rows through ToRowView,
 * which cleans up the date, fund code and content type. The other helpers produce the default
 * 14-day date range and validate the anchor date and fund code the user enters.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundAnnouncementListPresenter
{
    public sealed record RowView(
        int Jid,
        string Title,
        string PublishDate,
        string FundCode,
        string FundName,
        string ContentType,
        string Href);

    /// <summary>
    /// A missing fund code shows as "---". A blank content type shows "其他类型", which is a different
    /// string from FundAnnouncementCollectiveTypePresenter.FallbackOther.
    /// </summary>
    public static RowView ToRowView(FundAnnouncementListRow row) => new(
        row.Jid,
        row.Title,
        FormatPublishDate(row.PublishDate),
        string.IsNullOrWhiteSpace(row.FundCode) ? "---" : row.FundCode.Trim(),
        row.FundName ?? string.Empty,
        // ContentType 缺失时退到「其他类型」。
        string.IsNullOrWhiteSpace(row.ContentType) ? FundAnnouncementListCopyPresenter.OtherType : row.ContentType.Trim(),
        row.Href);

    /// <summary>发布时间常带时分（如 <c>2026-06-04 09:47:58.0</c>）；只显示日期部分。</summary>
    public static string FormatPublishDate(string raw)
    {
        var t = (raw ?? string.Empty).Trim();
        // Only a value with dashes at positions 4 and 7 and at least ten characters is cut to ten
        // characters; the digits themselves are not checked. Anything else is returned trimmed,
        // and null becomes an empty string.
        if (t.Length >= 10 && t[4] == '-' && t[7] == '-')
            return t[..10];
        return t;
    }

    public static IReadOnlyList<RowView> BuildDisplayRows(IEnumerable<FundAnnouncementListRow> rows, string? keyword)
        => BuildDisplayRows(rows, keyword, null);

    /// <summary>
    /// 显示行 = 列表行 + 可选关键词 + 可选「内容类别」筛选（见
    /// <see cref="FundAnnouncementCollectiveTypePresenter.MatchesInvestTypeFilter"/>）。
    /// </summary>
    public static IReadOnlyList<RowView> BuildDisplayRows(
        IEnumerable<FundAnnouncementListRow> rows,
        string? keyword,
        string? investTypeFilterKey)
    {
        var kw = (keyword ?? string.Empty).Trim();
        var list = new List<RowView>();
        foreach (var row in rows)
        {
            // The type filter runs before the keyword check, and with a blank filter key every row
            // passes this step.
            if (!FundAnnouncementCollectiveTypePresenter.MatchesInvestTypeFilter(row.ContentType, investTypeFilterKey))
                continue;
            // A blank keyword keeps every row. Matching is a case-insensitive substring search on
            // the raw fields, so the time part of PublishDate can match even though only the date
            // is displayed. Output keeps input order.
            if (string.IsNullOrEmpty(kw)
                || row.Title.IndexOf(kw, StringComparison.OrdinalIgnoreCase) >= 0
                || row.FundCode?.IndexOf(kw, StringComparison.OrdinalIgnoreCase) >= 0
                || row.FundName?.IndexOf(kw, StringComparison.OrdinalIgnoreCase) >= 0
                || row.PublishDate?.IndexOf(kw, StringComparison.OrdinalIgnoreCase) >= 0
                || row.ContentType?.IndexOf(kw, StringComparison.OrdinalIgnoreCase) >= 0)
                list.Add(ToRowView(row));
        }

        return list;
    }

    /// <summary>
    /// Both ends are inclusive, so an anchor D gives the 14 days from D minus 13 days through D,
    /// both written as yyyy-MM-dd.
    /// </summary>
    public static (string Start, string End) ResolveDefaultDateRange(DateOnly anchorEnd)
        => (anchorEnd.AddDays(-13).ToString("yyyy-MM-dd"), anchorEnd.ToString("yyyy-MM-dd"));

    /// <summary>本地时间锚，仅取 Date 部分，再走 <see cref="ResolveDefaultDateRange(DateOnly)"/>。</summary>
    public static (string Start, string End) ResolveDefaultDateRange(DateTime anchorEndLocal)
        => ResolveDefaultDateRange(DateOnly.FromDateTime(anchorEndLocal.Date));

    public static bool TryParseAnchorDate(string? value, out DateOnly anchor)
    {
        anchor = default;
        if (string.IsNullOrWhiteSpace(value)) return false;
        // Parsing uses the current culture's date formats, and on failure anchor holds
        // default(DateOnly).
        return DateOnly.TryParse(value.Trim(), out anchor);
    }

    /// <summary>基金代码归一化：6 位字母数字，转大写；空或非法返回 false。</summary>
    public static bool TryNormalizeFundCode(string? text, out string fundCode)
    {
        fundCode = string.Empty;
        var t = (text ?? string.Empty).Trim();
        if (t.Length != 6)
            return false;
        for (var i = 0; i < t.Length; i++)
        {
            // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones.
            if (!char.IsLetterOrDigit(t[i]))
                return false;
        }

        // Example: " ab12cd " trims to six characters and becomes "AB12CD", while "ab12c" fails
        // the length check.
        fundCode = t.ToUpperInvariant();
        return true;
    }
}
