/*
 * Builds the manager candidates for a picker from a fund's manager profile. It falls back to
 * splitting a plain manager-name string when the profile yields nobody. Build takes the profile's
 * Current list when it has entries; otherwise it keeps only Managers whose tenure status reads as
 * incumbent. Each entry goes through TryAdd, which deduplicates, fills "---" defaults, builds the
 * list label and resolves a star text. Stars come from ResolveChromeManagerStar, which tries the
 * index row, then the per-UID profile, then the entry's own tenure rating.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>评估结论左栏「经理姓名」最小交互 · 点击后右栏滚动到经理列表对应卡片 · 底部 native 按钮切换。</summary>
/// <param name="StarText">在任实践星级（1-5★）· 供 chrome chip 旁展示。</param>
public sealed record FundDetailManagerPickCandidate(
    string Name,
    string ListLabel,
    int? MgrUid,
    string RoleHint,
    string TenureStart,
    string Education,
    string? StarText = null)
{
    /// <summary>chrome chip 主文案 · 姓名 + 星标 · StarText 已含星标 token。</summary>
    public string ChromeLinkText =>
        string.IsNullOrWhiteSpace(StarText) ? Name : $"{Name} {StarText!.Trim()}";
}

public static class FundDetailManagerPickPresenter
{
    /// <summary>
    /// Includes the ideographic comma, ASCII and full-width commas, slash, pipe and space. A name
    /// containing a space is therefore split into two names.
    /// </summary>
    private static readonly char[] NameSeparators = ['、', ',', '，', '/', '|', ' '];

    /// <summary>构建经理候选 · 现任优先 · 否则在任经理 · 均无时按姓名文本切分。</summary>
    /// <param name="indexByUid">chrome star 解析 · 优先 entry.MgrUid 索引星 DisplayStar。</param>
    /// <param name="uidProfiles">缺省用 uid-profiles · fallback tenure_rating。</param>
    public static IReadOnlyList<FundDetailManagerPickCandidate> Build(
        FundManagerProfileSnapshot? profile,
        string? managerText,
        IReadOnlyDictionary<int, FundManagerIndexRow>? indexByUid = null,
        IReadOnlyDictionary<int, FundManagerUidProfileSnapshot>? uidProfiles = null)
    {
        var list = new List<FundDetailManagerPickCandidate>();
        // Shared across every TryAdd call in one Build. seenName is ordinal and case-sensitive.
        var seenUid = new HashSet<int>();
        var seenName = new HashSet<string>(StringComparer.Ordinal);
        // Null lookups are replaced by empty dictionaries, so later TryGetValue calls need no null
        // checks.
        var index = indexByUid ?? new Dictionary<int, FundManagerIndexRow>();
        var uid = uidProfiles ?? new Dictionary<int, FundManagerUidProfileSnapshot>();

        if (profile is not null)
        {
            // When Current has any entries, Managers is ignored entirely, including managers whose
            // status reads as incumbent.
            if (profile.Current.Count > 0)
            {
                foreach (var entry in profile.Current)
                {
                    TryAdd(list, seenUid, seenName, entry, FundDetailManagerPickCopyPresenter.RoleCurrent, index, uid);
                }
            }
            else
            {
                foreach (var entry in profile.Managers)
                {
                    if (!IsIncumbentTenureStatus(entry.TenureStatus))
                    {
                        continue;
                    }

                    // A blank status, which counts as incumbent, gets the "current" role word.
                    // Otherwise the trimmed status itself becomes the role hint.
                    var roleHint = string.IsNullOrWhiteSpace(entry.TenureStatus)
                        ? FundDetailManagerPickCopyPresenter.RoleCurrent
                        : entry.TenureStatus.Trim();
                    TryAdd(list, seenUid, seenName, entry, roleHint, index, uid);
                }
            }
        }

        // This runs only when the profile is null or contributed no usable entry. Text-derived
        // candidates carry no UID, "---" tenure and education, and no star.
        if (list.Count == 0)
        {
            foreach (var name in SplitManagerNames(managerText))
            {
                if (!seenName.Add(name))
                {
                    continue;
                }

                list.Add(new FundDetailManagerPickCandidate(
                    name,
                    name,
                    null,
                    FundDetailManagerPickCopyPresenter.RoleNameFallback,
                    TenureStart: "---",
                    Education: "---"));
            }
        }

        return list;
    }

    /// <summary>tenureStatus 是否属于「在任」· 空 / 现任 / 在管 / 在任 → true · 历任 / 离任 → false。</summary>
    public static bool IsIncumbentTenureStatus(string? tenureStatus)
    {
        // A null or blank status counts as incumbent.
        var status = tenureStatus?.Trim() ?? string.Empty;
        if (status.Length == 0)
        {
            return true;
        }

        // Exclusion words are checked first, so a status containing both "历任" and "现任" is not
        // incumbent. A status containing none of the listed words is also not incumbent.
        if (status.Contains(FundDetailManagerPickCopyPresenter.MatchFormer, StringComparison.Ordinal) ||
            status.Contains(FundDetailManagerPickCopyPresenter.MatchLeft, StringComparison.Ordinal) ||
            status.Contains(FundDetailManagerPickCopyPresenter.MatchResigned, StringComparison.Ordinal) ||
            status.Contains(FundDetailManagerPickCopyPresenter.MatchLeftShort, StringComparison.Ordinal))
        {
            return false;
        }

        return status.Contains(FundDetailManagerPickCopyPresenter.RoleCurrent, StringComparison.Ordinal) ||
               status.Contains(FundDetailManagerPickCopyPresenter.MatchManaging, StringComparison.Ordinal) ||
               status.Contains(FundDetailManagerPickCopyPresenter.MatchIncumbent, StringComparison.Ordinal);
    }

    /// <summary>
    /// Zero or one candidate needs no choice.
    /// </summary>
    public static bool NeedsPicker(IReadOnlyList<FundDetailManagerPickCandidate> candidates) => candidates.Count > 1;

    public static IReadOnlyList<string> SplitManagerNames(string? managerText)
    {
        if (string.IsNullOrWhiteSpace(managerText) || managerText == "---")
        {
            return [];
        }

        // Pieces that are empty after trimming, or equal to "---", are dropped. Duplicates are
        // removed keeping first-occurrence order, so "A、B, A" gives ["A", "B"].
        return managerText.Split(NameSeparators, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(name => !string.IsNullOrWhiteSpace(name) && name != "---")
            .Distinct(StringComparer.Ordinal)
            .ToArray();
    }

    /// <summary>chrome prompt 旁星标 · 1-5 → <see cref="FundRatingColumnCatalog.FormatStarGlyphs"/> · 其余为 null。</summary>
    public static string? FormatChromeStarText(int? star) =>
        star is >= 1 and <= 5
            ? FundRatingColumnCatalog.FormatStarGlyphs(star)
            : null;

    /// <summary>
    /// Rounds half away from zero, so 3.5 becomes 4 and 2.4 becomes 2. A value that rounds outside
    /// 1–5, such as 0.4 or 5.6, yields null.
    /// </summary>
    public static string? FormatChromeStarText(double? star) =>
        star is null
            ? null
            : FormatChromeStarText((int)Math.Round(star.Value, MidpointRounding.AwayFromZero));

    /// <summary>
    /// The name is returned untrimmed when it is blank or "---", or when the star is blank.
    /// Otherwise the result is the trimmed name, a space, and the trimmed star.
    /// </summary>
    public static string AppendChromeStar(string name, string? starText)
    {
        if (string.IsNullOrWhiteSpace(name) || name == "---" || string.IsNullOrWhiteSpace(starText))
        {
            return name;
        }

        return $"{name.Trim()} {starText.Trim()}";
    }

    /// <summary>chrome star 解析链 · index(uid) → uid-profiles → tenure_rating。</summary>
    public static string? ResolveChromeManagerStar(
        FundManagerProfileEntry entry,
        IReadOnlyDictionary<int, FundManagerIndexRow>? indexByUid,
        FundManagerUidProfileSnapshot? uidProfile)
    {
        // The index row is used only for a positive UID with a positive DisplayStar. A positive
        // but out-of-range value such as 6 still stops the chain here and yields null, instead of
        // falling back to the next source.
        if (entry.MgrUid is > 0 && indexByUid is not null &&
            indexByUid.TryGetValue(entry.MgrUid.Value, out var row) &&
            row.DisplayStar is > 0)
        {
            return FormatChromeStarText(row.DisplayStar);
        }

        if (uidProfile?.DisplayStar is > 0)
        {
            return FormatChromeStarText(uidProfile.DisplayStar);
        }

        // This is the last source; a null TenureRating gives a null star.
        return FormatChromeStarText(entry.TenureRating?.Star);
    }

    private static void TryAdd(
        List<FundDetailManagerPickCandidate> list,
        HashSet<int> seenUid,
        HashSet<string> seenName,
        FundManagerProfileEntry entry,
        string roleHint,
        IReadOnlyDictionary<int, FundManagerIndexRow> indexByUid,
        IReadOnlyDictionary<int, FundManagerUidProfileSnapshot> uidProfiles)
    {
        var name = entry.Name?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(name) || name == "---")
        {
            return;
        }

        // An entry with a positive UID is deduplicated by UID only. Two entries with different
        // UIDs but the same name are both kept. The name is still recorded, so a later UID-less
        // entry with that name is dropped.
        if (entry.MgrUid is > 0)
        {
            if (!seenUid.Add(entry.MgrUid.Value))
            {
                return;
            }

            seenName.Add(name);
        }
        else if (!seenName.Add(name))
        {
            return;
        }

        var tenure = string.IsNullOrWhiteSpace(entry.TenureStart) ? "---" : entry.TenureStart.Trim();
        var education = string.IsNullOrWhiteSpace(entry.Education) ? "---" : entry.Education.Trim();
        // With a UID the label reads "name · 现任 · #123"; without one it reads "name · 现任".
        var label = entry.MgrUid is > 0
            ? $"{name} · {roleHint} · #{entry.MgrUid.Value.ToString()}"
            : $"{name} · {roleHint}";

        FundManagerUidProfileSnapshot? uidProfile = null;
        if (entry.MgrUid is > 0)
        {
            // A missing key leaves uidProfile null, and the star chain moves on to the tenure
            // rating.
            uidProfiles.TryGetValue(entry.MgrUid.Value, out uidProfile);
        }

        var chromeStar = ResolveChromeManagerStar(entry, indexByUid, uidProfile);

        list.Add(new FundDetailManagerPickCandidate(name, label, entry.MgrUid, roleHint, tenure, education, chromeStar));
    }
}
