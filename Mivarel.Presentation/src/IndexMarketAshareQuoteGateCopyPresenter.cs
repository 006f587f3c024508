using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// A股未开盘门 i18n 中性文案读取（Application Resources，话术不在 Presentation 内写死）。
/// </summary>
public static class IndexMarketAshareQuoteGateCopyPresenter
{
    /// <summary>
    /// The second argument is the built-in fallback text, used when no resource entry exists for
    /// the key.
    /// </summary>
    public static string PreOpenBrowseHint =>
        UiMessages.Get(
            "IndexMarketAshareQuoteGatePreOpenBrowseHint",
            "A股未开盘：最高/最低/开盘暂无今日数据");
}
