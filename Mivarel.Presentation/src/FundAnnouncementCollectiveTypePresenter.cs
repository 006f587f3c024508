/*
 * Builds the content-type filter for collective-scheme announcements and the labels it compares
 * against. BuildFilterOptions yields the dropdown keys. EnrichRows rewrites each row's ContentType
 * from a fund_code lookup, normalised by ResolveInvestTypeLabel. MatchesInvestTypeFilter then
 * compares a row's ContentType with the selected key. Option keys are the raw catalog type names
 * and matching is exact, so rows only match a type option once their ContentType has been set to
 * that same text.
 */
using Mivarel.Application.Funds;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 集合理财公告 · 内容类别筛选。
/// <para>筛选下拉复用 <see cref="CollectiveFundRatingStrategyCatalog"/> 的类别顺序；
/// 行的「内容类别」用 fund_code 回查结果覆盖，取不到时退到 <see cref="FallbackOther"/>。</para>
/// </summary>
public static class FundAnnouncementCollectiveTypePresenter
{
    /// <summary>「不限」下拉 key。</summary>
    public const string AllTypesKey = "";

    /// <summary>
    /// Evaluated on every read rather than stored once.
    /// </summary>
    public static string FallbackOther => UiMessages.Get("FdAnnCollectiveFallbackOther", "其他");
    public static System.Collections.Generic.IReadOnlyList<LegacyBoardFilterOption> BuildFilterOptions()
    {
        // Capacity is the catalog count plus one for the leading "all types" entry, and catalog
        // order carries straight through to dropdown order.
        var list = new System.Collections.Generic.List<LegacyBoardFilterOption>(
            CollectiveFundRatingStrategyCatalog.TypeOrder.Count + 1);
        list.Add(new LegacyBoardFilterOption(
            AllTypesKey,
            LegacyBoardFilterCopyPresenter.AllTypes,
            LegacyBoardFilterCopyPresenter.NoInvestTypeLimit));
        // Each catalog type serves as both key and display text, so selecting it matches rows
        // whose ContentType is exactly that text.
        foreach (var t in CollectiveFundRatingStrategyCatalog.TypeOrder)
            list.Add(new LegacyBoardFilterOption(t, t, null));
        return list;
    }

    /// <summary>空值或 "None" → <see cref="FallbackOther"/>。</summary>
    public static string ResolveInvestTypeLabel(string? investTypeFromMeta)
    {
        var t = (investTypeFromMeta ?? string.Empty).Trim();
        // Example: null, "  " and "NONE" all give FallbackOther, while " 债券型 " gives "债券型".
        if (t.Length == 0 || string.Equals(t, "None", System.StringComparison.OrdinalIgnoreCase))
            return FallbackOther;
        return t;
    }
    /// <summary>把 <c>ContentType</c> 用 fund_code 回查结果覆盖。每行消费一次 <paramref name="tryResolveInvestType"/>。</summary>
    public static FundAnnouncementListRow EnrichRow(
        FundAnnouncementListRow row,
        System.Func<string, string> tryResolveInvestType)
    {
        System.ArgumentNullException.ThrowIfNull(row);
        System.ArgumentNullException.ThrowIfNull(tryResolveInvestType);
        // A null FundCode is passed to the lookup as an empty string, so the callback never
        // receives null from here.
        var raw = tryResolveInvestType(row.FundCode ?? string.Empty);
        var label = ResolveInvestTypeLabel(raw);
        // The with expression returns a copy with only ContentType replaced; the input row is left
        // as it was.
        return row with { ContentType = label };
    }

    public static System.Collections.Generic.IReadOnlyList<FundAnnouncementListRow> EnrichRows(
        System.Collections.Generic.IEnumerable<FundAnnouncementListRow> rows,
        System.Func<string, string> tryResolveInvestType)
    {
        System.ArgumentNullException.ThrowIfNull(rows);
        var list = new System.Collections.Generic.List<FundAnnouncementListRow>();
        // Enrichment runs eagerly here, once per row in input order. The delegate is null-checked
        // inside EnrichRow, so with an empty sequence it is never checked.
        foreach (var row in rows)
            list.Add(EnrichRow(row, tryResolveInvestType));
        return list;
    }

    /// <summary>「不限」或 key 与 <c>ContentType</c> 完全相等。</summary>
    public static bool MatchesInvestTypeFilter(string? contentTypeOrInvestType, string? selectedKey)
    {
        var key = (selectedKey ?? string.Empty).Trim();
        // A null, empty or whitespace-only selection means no filter, and every row passes.
        if (key.Length == 0 || string.Equals(key, AllTypesKey, System.StringComparison.Ordinal))
            return true;
        // Both sides are trimmed and compared ordinally, so case and width differences count:
        // "债券型" matches " 债券型 " but not "债券".
        return string.Equals(
            (contentTypeOrInvestType ?? string.Empty).Trim(),
            key,
            System.StringComparison.Ordinal);
    }
}
