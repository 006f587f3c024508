/*
 * Supplies the section titles of the index list. Each title is looked up by key through UiMessages
 * on every read, with a built-in Chinese default.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指数列表分区标题。</summary>
public static class IndexMarketListSectionCopyPresenter
{
    public static string Broad => UiMessages.Get("IndexMarketListSectionBroad", "A股·宽基");

    public static string Benchmark => UiMessages.Get("IndexMarketListSectionBenchmark", "A股·基准");

    public static string Industry => UiMessages.Get("IndexMarketListSectionIndustry", "A股·行业");

    public static string AShare => UiMessages.Get("IndexMarketListSectionAShare", "A股");
}
