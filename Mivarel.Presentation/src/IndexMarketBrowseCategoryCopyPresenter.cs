/*
 * Returns localized tab captions through UiMessages.Get, falling back to the given Chinese text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketBrowseCategoryCopyPresenter {
    public static string All => UiMessages.Get("IndexMarketBrowseCategoryAll", "全部");

    public static string Commodity => UiMessages.Get("IndexMarketBrowseCategoryCommodity", "商品");
}
