/*
 * Builds one flat list of keypad entries from several optional sources: index board entries,
 * listed funds, catalog funds, companies and managers. BuildUnified runs the Append helpers in a
 * fixed sequence into one shared list, then sorts the whole list by kind and code, so append order
 * does not decide the final order. Listed-fund codes are collected first because AppendFunds uses
 * them to skip catalog funds already present as listed entries. Each helper passes the entry's
 * display name to the same abbreviation and pinyin delegates.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 构建键入盒统一索引的静态帮助类。把"指数 + 场内 + 公募 + 机构 + 基金经理"
/// 折到一张 <see cref="FundKeypadEntry"/> 表里。
/// </summary>
public static class FundKeypadIndexBuilder
{
    /// <summary>
    /// 只用产品目录构建索引（不含指数）。catalog 不就绪时返回空列表。
    /// </summary>
    public static IReadOnlyList<FundKeypadEntry> Build(
        IFundCatalog catalog,
        Func<string, string> abbreviateName,
        Func<string, string>? fullPinyinName = null,
        Func<string, string>? pinyinAlternateKeysName = null)
    {
        // Only the catalog source is used, with indexes excluded, so a catalog that is not ready
        // yields an empty list.
        return BuildUnified(
            catalog: catalog,
            companyStore: null,
            managerStore: null,
            abbreviateName,
            listedStore: null,
            includeIndexes: false,
            fullPinyinName: fullPinyinName,
            pinyinAlternateKeysName: pinyinAlternateKeysName);
    }

    /// <summary>
    /// 统一索引：指数 + 场内 + 公募 + 机构 + 基金经理，供键入盒与「一抬手就检索」通道使用。
    /// 公募去重以 <paramref name="listedStore"/> 的代码集合为准；传空则不去重。
    /// </summary>
    public static IReadOnlyList<FundKeypadEntry> BuildUnified(
        IFundCatalog? catalog,
        IFundCompanyListStore? companyStore,
        IFundManagerListStore? managerStore,
        Func<string, string> abbreviateName,
        IListedFundsStore? listedStore = null,
        bool includeIndexes = true,
        Action<string, long>? phaseAllocReporter = null,
        Func<string, string>? fullPinyinName = null,
        Func<string, string>? pinyinAlternateKeysName = null)
    {
        ArgumentNullException.ThrowIfNull(abbreviateName);
        // Missing pinyin delegates map every name to an empty string, so each helper can call them
        // without null checks.
        fullPinyinName ??= _ => string.Empty;
        pinyinAlternateKeysName ??= _ => string.Empty;
        var totalMark = 0L;
        var phaseMark = 0L;
        Action<string>? markPhaseReporter = null;
        // Allocation tracking runs only when a reporter is given. Each phase report is the bytes
        // this thread allocated since the previous report, and the closure moves phaseMark forward
        // after each one. A phase whose source was skipped is still reported, and the final total
        // spans from here to after the sort.
        if (phaseAllocReporter is not null)
        {
            totalMark = GC.GetAllocatedBytesForCurrentThread();
            phaseMark = totalMark;
            markPhaseReporter = phase =>
            {
                var current = GC.GetAllocatedBytesForCurrentThread();
                phaseAllocReporter(phase, current - phaseMark);
                phaseMark = current;
            };
        }

        // Collected before any append so AppendFunds can drop catalog codes already present as
        // listed funds. It is empty when the store, its snapshot or its items are null.
        var listedCodes = CollectListedCodes(listedStore);
        // 一次性预留容量，减少重复扩容的拷贝。
        var entries = new List<FundKeypadEntry>(32 * 1024 + listedCodes.Count + 256);
        markPhaseReporter?.Invoke("collectListed");
        if (includeIndexes)
        {
            AppendIndexes(entries, abbreviateName, fullPinyinName, pinyinAlternateKeysName);
        }
        markPhaseReporter?.Invoke("indexes");
        if (listedStore is not null)
        {
            AppendListed(entries, listedStore, abbreviateName, fullPinyinName, pinyinAlternateKeysName);
        }
        markPhaseReporter?.Invoke("listed");
        // Catalog funds are added only once the catalog reports ready.
        if (catalog is not null && catalog.IsReady)
        {
            AppendFunds(entries, catalog, abbreviateName, listedCodes, fullPinyinName, pinyinAlternateKeysName);
        }
        markPhaseReporter?.Invoke("funds");
        if (companyStore is not null)
        {
            AppendCompanies(entries, companyStore, abbreviateName, fullPinyinName, pinyinAlternateKeysName);
        }
        markPhaseReporter?.Invoke("companies");
        if (managerStore is not null)
        {
            AppendManagers(entries, managerStore, abbreviateName, fullPinyinName, pinyinAlternateKeysName);
        }
        markPhaseReporter?.Invoke("managers");

        // Sorting by the integer value of Kind and then ordinally by Code groups entries by kind.
        // Company and manager codes are uid strings and sort as text, so uid 100 comes before uid
        // 99.
        entries.Sort(static (a, b) =>
        {
            var kindCmp = ((int)a.Kind).CompareTo((int)b.Kind);
            return kindCmp != 0 ? kindCmp : string.CompareOrdinal(a.Code, b.Code);
        });
        markPhaseReporter?.Invoke("sort");
        if (phaseAllocReporter is not null)
        {
            phaseAllocReporter("total", GC.GetAllocatedBytesForCurrentThread() - totalMark);
        }
        return entries;
    }

    private static HashSet<string> CollectListedCodes(IListedFundsStore? listedStore)
    {
        // Codes are trimmed and upper-cased, which matches the normalization AppendFunds applies
        // before its lookup, and the set also ignores case.
        var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var snapshot = listedStore?.GetSnapshot();
        if (snapshot?.Items is not { } items)
        {
            return codes;
        }

        foreach (var item in items)
        {
            if (!string.IsNullOrWhiteSpace(item.Code))
            {
                codes.Add(item.Code.Trim().ToUpperInvariant());
            }
        }

        return codes;
    }

    private static void AppendIndexes(
        List<FundKeypadEntry> entries,
        Func<string, string> abbreviateName,
        Func<string, string> fullPinyinName,
        Func<string, string> pinyinAlternateKeysName)
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in IndexMarketCatalog.BoardListEntries)
        {
            // Blank codes are skipped, and only the first entry for each code, compared ignoring
            // case, is kept.
            if (string.IsNullOrWhiteSpace(item.Code) || !seen.Add(item.Code))
            {
                continue;
            }

            var code = item.Code.Trim().ToUpperInvariant();
            // A blank display name falls back to the normalized code, so the entry still has text
            // for its name-based fields.
            var name = string.IsNullOrWhiteSpace(item.DisplayName) ? code : item.DisplayName.Trim();
            var categoryLabel = IndexMarketCategoryLabels.GetTitle(item.Category);
            entries.Add(new FundKeypadEntry(
                code,
                name,
                abbreviateName(name),
                FundKeypadKind.Index,
                categoryLabel,
                fullPinyinName(name),
                pinyinAlternateKeysName(name)));
        }
    }

    private static void AppendListed(
        List<FundKeypadEntry> entries,
        IListedFundsStore listedStore,
        Func<string, string> abbreviateName,
        Func<string, string> fullPinyinName,
        Func<string, string> pinyinAlternateKeysName)
    {
        // A null snapshot or item list adds nothing.
        var snapshot = listedStore.GetSnapshot();
        if (snapshot?.Items is not { } items)
        {
            return;
        }

        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            // As with indexes, blank codes are skipped and the first occurrence of each code,
            // ignoring case, wins.
            if (string.IsNullOrWhiteSpace(item.Code) || !seen.Add(item.Code))
            {
                continue;
            }

            var code = item.Code.Trim().ToUpperInvariant();
            var name = string.IsNullOrWhiteSpace(item.Name) ? code : item.Name.Trim();
            // A blank category falls back to a fixed label for listed funds.
            var category = string.IsNullOrWhiteSpace(item.Category) ? "场内" : item.Category.Trim();
            entries.Add(new FundKeypadEntry(
                code,
                name,
                abbreviateName(name),
                FundKeypadKind.Listed,
                category,
                fullPinyinName(name),
                pinyinAlternateKeysName(name)));
        }
    }

    private static void AppendFunds(
        List<FundKeypadEntry> entries,
        IFundCatalog catalog,
        Func<string, string> abbreviateName,
        HashSet<string> listedCodes,
        Func<string, string> fullPinyinName,
        Func<string, string> pinyinAlternateKeysName)
    {
        foreach (var rawCode in catalog.EnumerateCodes())
        {
            if (string.IsNullOrWhiteSpace(rawCode))
            {
                continue;
            }

            var code = rawCode.Trim().ToUpperInvariant();
            if (!IsSearchableFundCode(code))
            {
                // 只收"看起来像合法基金代码"的条目。
                continue;
            }

            if (listedCodes.Contains(code))
            {
                // 场内已经覆盖了同代号的标的时，让场内一项优先。
                continue;
            }

            // The name is the catalog's resolved name when one exists and is not blank, otherwise
            // the code itself, and catalog funds get no hint.
            var name = catalog.TryGetName(code, out var resolved) && !string.IsNullOrWhiteSpace(resolved)
                ? resolved!
                : code;
            entries.Add(new FundKeypadEntry(
                code,
                name,
                abbreviateName(name),
                FundKeypadKind.Fund,
                null,
                fullPinyinName(name),
                pinyinAlternateKeysName(name)));
        }
    }

    private static void AppendCompanies(
        List<FundKeypadEntry> entries,
        IFundCompanyListStore companyStore,
        Func<string, string> abbreviateName,
        Func<string, string> fullPinyinName,
        Func<string, string> pinyinAlternateKeysName)
    {
        var seenUids = new HashSet<int>();
        // Segments are read in enum order and uids are deduplicated across all of them, so a
        // company listed in several segments keeps the name and hint from the first segment that
        // has it.
        foreach (var segment in Enum.GetValues<FundCompanyListSegment>())
        {
            // 用"未选 / 全部"维度的快照（FundCompanyNavStatus.Unknown）作为机构索引的来源。
            var snapshot = companyStore.GetSnapshot(segment, FundCompanyNavStatus.Unknown);
            if (snapshot?.Rows is not { } rows)
            {
                continue;
            }

            foreach (var row in rows)
            {
                // Rows with a zero or negative uid are dropped, and the uid string becomes the
                // entry's code.
                if (row.Uid <= 0 || !seenUids.Add(row.Uid))
                {
                    continue;
                }

                var shortName = (row.ShortName ?? string.Empty).Trim();
                var orgName = (row.OrgName ?? string.Empty).Trim();
                // The name prefers the short name, then the organisation name, then the uid as
                // text, so no company entry has an empty name.
                var name = shortName.Length > 0 ? shortName : orgName;
                if (name.Length == 0)
                {
                    name = row.Uid.ToString();
                }

                // The organisation name becomes the hint only when it differs from the display
                // name. Otherwise the hint names the segment, with a generic label for any segment
                // not listed.
                var hint = orgName.Length > 0 && !string.Equals(orgName, name, StringComparison.Ordinal)
                    ? orgName
                    : segment switch
                    {
                        FundCompanyListSegment.Public => "公募",
                        FundCompanyListSegment.Securities => "券商",
                        FundCompanyListSegment.Private => "私募",
                        FundCompanyListSegment.Account => "专户",
                        _ => "公司"
                    };

                entries.Add(new FundKeypadEntry(
                    row.Uid.ToString(),
                    name,
                    abbreviateName(name),
                    FundKeypadKind.Company,
                    hint,
                    fullPinyinName(name),
                    pinyinAlternateKeysName(name)));
            }
        }
    }

    private static void AppendManagers(
        List<FundKeypadEntry> entries,
        IFundManagerListStore managerStore,
        Func<string, string> abbreviateName,
        Func<string, string> fullPinyinName,
        Func<string, string> pinyinAlternateKeysName)
    {
        var seenUids = new HashSet<int>();
        // The three keys are queried in this order and uids are deduplicated across them, so a
        // manager found under more than one key keeps the hint of the first key.
        var buckets = new[] { "F", "Q", "S" };
        foreach (var index in buckets)
        {
            var snapshot = managerStore.GetIndexSnapshot(index);
            if (snapshot?.Rows is not { } rows)
            {
                continue;
            }

            foreach (var row in rows)
            {
                if (row.MgrUid <= 0 || !seenUids.Add(row.MgrUid))
                {
                    continue;
                }

                // A blank manager name drops the row, unlike companies, which fall back to the
                // uid.
                var name = (row.ManagerName ?? string.Empty).Trim();
                if (name.Length == 0)
                {
                    continue;
                }

                // The hint is the key alone, or the trimmed company hint followed by a dot
                // separator and the key. For example, company hint " X " under key F gives "X ·
                // F".
                var hint = string.IsNullOrWhiteSpace(row.CompanyHint)
                    ? index
                    : $"{row.CompanyHint.Trim()} · {index}";
                entries.Add(new FundKeypadEntry(
                    row.MgrUid.ToString(),
                    name,
                    abbreviateName(name),
                    FundKeypadKind.Manager,
                    hint,
                    fullPinyinName(name),
                    pinyinAlternateKeysName(name)));
            }
        }
    }

    /// <summary>
    /// 目录里的 code 形态差异很大。这里只把 4~8 位的大写字母数字 code 算成"可被搜索到的基金"：
    /// 含字母的可为 4~8 位，纯数字的必须是 6 位；含其他字符的一律剔除。
    /// </summary>
    internal static bool IsSearchableFundCode(string normalized)
    {
        // Input is expected already trimmed and upper-cased, and lowercase letters fail the
        // character check below.
        var length = normalized.Length;
        if (length < 4 || length > 8)
        {
            return false;
        }

        // This flag is set by letters alone. For example, "110011" passes as six digits, "1100"
        // and "11001100" fail as all-digit codes of the wrong length, and "AB12" passes because it
        // holds a letter.
        var hasLetterOrDot = false;
        foreach (var ch in normalized)
        {
            // Only A to Z and 0 to 9 pass, and any other character, such as a dot or hyphen,
            // rejects the code.
            if  (ch is >= 'A' and <= 'Z')
            {
                hasLetterOrDot = true;
                continue;
            }
            if  (ch is >= '0' and <= '9')
            {
                continue;
            }
            return false;
        }
        // 纯数字只有 6 位才视为基金；含字母的 4~8 位均可。
        return hasLetterOrDot || normalized.Length == 6;
    }
}
