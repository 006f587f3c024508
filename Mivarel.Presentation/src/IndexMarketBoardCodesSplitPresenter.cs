/*
 * Sorts entry codes into three comma-joined strings: BK-prefixed codes, codes whose category is
 * AShare or AShareStar, and all others. Blank codes are skipped. Input order and duplicates are
 * kept. A group with no codes becomes an empty string.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 按代码前缀与分类把条目拆成三段逗号分隔串：BK 板块 | 境内（A 股类）| 其余。
/// </summary>
public static class IndexMarketBoardCodesSplitPresenter {
    public readonly record struct SplitResult(string BkCsv, string DomesticCsv, string ForeignCsv);

    public static SplitResult Split(System.Collections.Generic.IEnumerable<IndexMarketEntry> entries) {
        var bk = new System.Collections.Generic.List<string>();
        var dom = new System.Collections.Generic.List<string>();
        var foreign = new System.Collections.Generic.List<string>();
        foreach (var e in entries) {
            if (string.IsNullOrWhiteSpace(e.Code)) {
                continue;
            }

            // This check runs before the category check, so a code such as "bk12" goes to the
            // first list whatever its category.
            if (e.Code.StartsWith("BK", System.StringComparison.OrdinalIgnoreCase)) {
                bk.Add(e.Code);
                continue;
            }

            IndexMarketCategory cat = e.Category;
            if (cat is IndexMarketCategory.AShare or IndexMarketCategory.AShareStar) {
                dom.Add(e.Code);
            } else {
                foreign.Add(e.Code);
            }
        }

        return new SplitResult(string.Join(",", bk), string.Join(",", dom), string.Join(",", foreign));
    }
}
