/*
 * Supplies manager-card texts from UiMessages by key, with Chinese fallbacks; FormatPeerPrefix
 * inserts the peer text using invariant-culture formatting.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailManagerCardTextCopyPresenter
{
    public static string FormatPeerPrefix(string tenurePeerText)
    {
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdManagerCardTextFormatPeerPrefix", "同类 {0}"),
            tenurePeerText);
    }

    public static string ExpandBiography => UiMessages.Get("FundDetailManagerCardTextExpandBiography", "展开简介");

    public static string CollapseBiography => UiMessages.Get("FundDetailManagerCardTextCollapseBiography", "收起简介");
}
