/*
 * Holds a fixed, in-memory table of equity fund candidates, each tagged with a style string and a
 * rank within that style, and serves lookups by style. Pick and Take both filter All by style
 * without regard to case, order by Rank ascending, then either skip to a zero-based position or
 * take the first count entries. Nothing is cached or changed, and every call filters and sorts the
 * static array again, so the order in which the table is declared does not affect results.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 主动权益候选池：按风格（mixed / sector_rotation）分组、按名次排序的静态候选表。
/// </summary>
public static class ActiveFundPool
{
    /// <summary>候选表生成时间。</summary>
    public const string GeneratedAt = "2026-10-22T23:46:36";

    /// <summary>
    /// Returns the candidate at zero-based position index within the style sorted by rank; for
    /// example, Pick("MIXED", 1) yields the mixed entry with Rank 2. A blank style, a negative
    /// index, an unknown style or an index past the end gives null.
    /// </summary>
    public static ActiveFundCandidate? Pick(string style, int index)
    {
        if (string.IsNullOrWhiteSpace(style) || index < 0) return null;
        return All.Where(x => string.Equals(x.Style, style, StringComparison.OrdinalIgnoreCase))
            .OrderBy(x => x.Rank).Skip(index).FirstOrDefault();
    }

    public static IReadOnlyList<ActiveFundCandidate> Take(string style, int count)
    {
        // A blank style or a non-positive count returns an empty array at once; a count above the
        // style's size returns every entry of that style, so Take("sector_rotation", 10) returns 6
        // items.
        if (string.IsNullOrWhiteSpace(style) || count <= 0) return Array.Empty<ActiveFundCandidate>();
        return All.Where(x => string.Equals(x.Style, style, StringComparison.OrdinalIgnoreCase))
            .OrderBy(x => x.Rank).Take(count).ToArray();
    }

    /// <summary>候选上榜底线：MinPctPost = 0.25。</summary>
    public const decimal MinPctPost = 0.25m;

    /// <summary>
    /// 全部候选集。
    /// </summary>
    public static IReadOnlyList<ActiveFundCandidate> All { get; } = new[]
    {
        // 混合
        new ActiveFundCandidate("002005", "工银新得利混合", "mixed", 0.0469m, 0.1605m, -0.1281m, 1388, 1, 0.4821m),
        new ActiveFundCandidate("217002", "招商安泰平衡混合", "mixed", 0.0933m, 0.1268m, -0.1157m, 3738, 2, 0.4600m),
        new ActiveFundCandidate("003598", "华商润丰灵活配置混合A", "mixed", 0.1142m, 0.2870m, -0.2731m, 2660, 3, 0.5155m),
        new ActiveFundCandidate("002411", "华夏新机遇混合A", "mixed", 0.1410m, 0.1558m, -0.1465m, 1937, 4, 0.5636m),
        new ActiveFundCandidate("011698", "南方均衡回报混合A", "mixed", 0.1433m, 0.1141m, -0.1112m, 1340, 5, 0.5674m),
        new ActiveFundCandidate("001324", "华宝新价值混合", "mixed", 0.1503m, 0.1135m, -0.1079m, 3392, 6, 0.4981m),

        // 行业轮动
        new ActiveFundCandidate("012835", "招商景气精选股票A", "sector_rotation", 0.0006m, 0.3850m, -0.1406m, 1061, 1, 0.3970m),
        new ActiveFundCandidate("160220", "国泰民益混合(LOF)A", "sector_rotation", 0.0016m, 0.4746m, -0.1907m, 3768, 2, 0.2837m),
        new ActiveFundCandidate("501073", "华安智联混合(LOF)A", "sector_rotation", 0.0031m, 0.3337m, -0.1520m, 1940, 3, 0.3716m),
        new ActiveFundCandidate("017960", "招商趋势领航混合A", "sector_rotation", 0.0053m, 0.2983m, -0.1414m, 1197, 4, 0.4347m),
        new ActiveFundCandidate("008261", "招商研究优选股票A", "sector_rotation", 0.0061m, 0.3159m, -0.1629m, 1320, 5, 0.3922m),
        new ActiveFundCandidate("013855", "嘉实品质发现混合A", "sector_rotation", 0.0165m, 0.2939m, -0.2178m, 1566, 6, 0.4554m),
    };
}
