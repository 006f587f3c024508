/*
 * Returns the change-percentage column heading through a keyed UiMessages.Get lookup with a
 * Chinese fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指数异动行「近3天涨跌」等涨跌幅列标题。</summary>
public static class MarketChangePctCopyPresenter
{
    public static string ChangePctLabel =>
        UiMessages.Get("MarketChangePctLabel", "涨跌幅");
}
