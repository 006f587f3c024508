using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 估值 Surface「成立时间 / 基金公司」两列刷新决策（纯函数）：遍历 live rows，查 profile，去重 company 解析，返回
/// 仅"与既有 live 文字不同"的差异条目列表。
///
/// <para>
/// <list type="bullet">
/// <item>入参 4 条（rows / profiles / companies / setupDateByCode）由调用方组装，本类不
/// 触碰桌面会话。</item>
/// <item>输出是 <c>RowChange</c> 列表，每个条目含 <c>NewSetupText</c>（仅在值实际变化时非空，
/// null 表示"成立时间列保持原文不刷新"）+ <c>NewCompanyText</c>（同上）+ stats（profile 查表 /
/// company 解析计数）。调用方逐项比较 + 写回。</item>
/// </list>
/// 无副作用 + 同步：调用方负责把计算结果套到 live ListView。
/// </para>
/// </summary>
public static class GuzhiSetupCompanyColumnRefreshPresenter
{
    /// <param name="Code">原始用户输入代码，用作 profile 与成立日期查表键。</param>
    public readonly record struct RowInput(
        string Code,
        string Name,
        string WeekRiseText,
        string WeekRankText);

    /// <summary>
    /// per-row 刷新结果；两个 NewX 字段中任一非 null 即表示该行需要 SetText。两字段都 null（即值没变）
    /// 的行不入 <see cref="Result.Changes"/> 列表。
    /// </summary>
    public readonly record struct RowChange(
        string Code,
        string? NewSetupText,
        string? NewCompanyText);

    public readonly record struct Result(
        IReadOnlyList<RowChange> Changes,
        int ProfileLookupCount,
        int CompanyResolveCount);

    /// <summary>
    /// 按 live rows 计算每行是否需要刷新成立时间 / 基金公司文本。
    ///
    /// 算法（单遍）：
    /// <list type="number">
    /// <item>遍历每行：通过 <paramref name="profiles"/> 取 profile，格式化成立日期（<see cref="FormatSetupDate"/>：
    /// profile.SetupDateYyyymmdd 非空且 > 19000101 优先；否则查 setupDateByCode；最后回退 "---"）比对
    /// live WeekRiseText，非 "---" 且差异则填 NewSetupText。</item>
    /// <item>company：profile.CompanyName 可用时以其为缓存键，否则以行名称为键；按
    /// <see cref="GuZhiCompanyNameTextPresenter.Resolve"/> 从 companies 名录解析并缓存到
    /// <c>companyCache</c>（同一键只 resolve 一次）；与 live WeekRankText 比对，差异则填
    /// NewCompanyText。</item>
    /// <item>两字段中有任一变更才进 <see cref="Result.Changes"/>。</item>
    /// </list>
    /// </summary>
    public static Result Compute(
        IReadOnlyList<RowInput> rows,
        IReadOnlyDictionary<string, FundCatalogProfile> profiles,
        IReadOnlyList<FundCompanyOption> companies,
        IReadOnlyDictionary<string, string> setupDateByCode)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(profiles);
        ArgumentNullException.ThrowIfNull(companies);
        ArgumentNullException.ThrowIfNull(setupDateByCode);

        if (rows.Count == 0)
        {
            return new Result(Array.Empty<RowChange>(), ProfileLookupCount: 0, CompanyResolveCount: 0);
        }

        var companyCache = new Dictionary<string, string>(StringComparer.Ordinal);
        List<RowChange>? changes = null;
        int profileLookupCount = 0;
        int companyResolveCount = 0;
        for (int i = 0; i < rows.Count; i++)
        {
            RowInput row = rows[i];
            profiles.TryGetValue(row.Code, out FundCatalogProfile profile);
            profileLookupCount++;

            string? newSetupText = null;
            // A missing profile reaches FormatSetupDate as the empty default profile, so only the
            // setupDateByCode fallback can give it a date.
            string candidateSetup = FormatSetupDate(profile, row.Code, setupDateByCode);
            // "---" means no date was found, so the live cell keeps its text instead of being
            // blanked. A row with no date never produces a setup change.
            if (!string.Equals(candidateSetup, "---", StringComparison.Ordinal)
                && !string.Equals(row.WeekRiseText, candidateSetup, StringComparison.Ordinal))
            {
                newSetupText = candidateSetup;
            }

            // The "p:" and "n:" prefixes keep a company name and a row name with the same text in
            // separate cache entries. Rows sharing one company resolve only once.
            string cacheKey = !FundCompanyNameMatcher.IsUnusableCompanyDisplayText(profile.CompanyName)
                ? "p:" + profile.CompanyName!.Trim()
                : "n:" + (row.Name ?? string.Empty);
            if (!companyCache.TryGetValue(cacheKey, out string? candidateCompany))
            {
                // CompanyResolveCount counts cache misses, not rows. For example, three rows from
                // the same company give a count of 1.
                candidateCompany = GuZhiCompanyNameTextPresenter.Resolve(profile, companies, row.Name);
                companyCache[cacheKey] = candidateCompany;
                companyResolveCount++;
            }

            string? newCompanyText = null;
            if (!string.Equals(row.WeekRankText, candidateCompany, StringComparison.Ordinal))
            {
                newCompanyText = candidateCompany;
            }

            // Rows where both texts already match are left out, so an unchanged list produces an
            // empty Changes list.
            if (newSetupText is not null || newCompanyText is not null)
            {
                (changes ??= new List<RowChange>()).Add(new RowChange(
                    row.Code,
                    newSetupText,
                    newCompanyText));
            }
        }

        // When nothing changed, the shared empty array is returned and no list is allocated.
        return new Result(
            changes ?? (IReadOnlyList<RowChange>)Array.Empty<RowChange>(),
            profileLookupCount,
            companyResolveCount);
    }

    /// <summary>
    /// 格式化成立时间：profile.SetupDateYyyymmdd 非空且 &gt; 19000101 取 "YYYY-MM-DD"；否则查
    /// setupDateByCode（key 原始用户输入码）；最后回退 "---"。
    /// </summary>
    public static string FormatSetupDate(
        FundCatalogProfile profile,
        string fundCode,
        IReadOnlyDictionary<string, string> setupDateByCode)
    {
        // The date is a packed integer, and 19000101 itself or lower counts as unset. For example,
        // 20150312 becomes y=2015, m=3, d=12, which prints as "2015-03-12".
        if (profile.SetupDateYyyymmdd is { } ymd && ymd > 19000101)
        {
            int y = ymd / 10000;
            int m = (ymd / 100) % 100;
            int d = ymd % 100;
            return $"{y:D4}-{m:D2}-{d:D2}";
        }

        // The fallback is keyed by the raw input code and trimmed. Whitespace-only values fall
        // through to "---".
        if (setupDateByCode.TryGetValue(fundCode, out string? value) && !string.IsNullOrWhiteSpace(value))
        {
            return value.Trim();
        }

        return "---";
    }
}
