/*
 * Maps list sections to their display titles and maps catalog group strings to sections. An
 * unrecognised section gets the AShare title, and an unrecognised group goes to the broad section.
 */
namespace Mivarel.Presentation;

/// <summary>列表页签与二级分区标题。</summary>
public static class IndexMarketListSectionLabels
{
    public static string GetTitle(IndexMarketListSection section) =>
        section switch
        {
            IndexMarketListSection.AShareBroad => IndexMarketListSectionCopyPresenter.Broad,
            IndexMarketListSection.AShareBenchmark => IndexMarketListSectionCopyPresenter.Benchmark,
            IndexMarketListSection.AShareIndustry => IndexMarketListSectionCopyPresenter.Industry,
            _ => IndexMarketListSectionCopyPresenter.AShare,
        };

    public static IndexMarketListSection ResolveFromCatalogGroup(string? group)
    {
        // Null becomes empty, and the text is trimmed and lowercased, so " Valuation " matches
        // valuation. The board, statusbar and splice case returns the same section as the default
        // case.
        return (group ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "valuation" => IndexMarketListSection.AShareBenchmark,
            "industry_proxy" or "em_board" => IndexMarketListSection.AShareIndustry,
            "board" or "statusbar" or "splice" => IndexMarketListSection.AShareBroad,
            _ => IndexMarketListSection.AShareBroad,
        };
    }
}
