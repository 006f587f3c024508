/*
 * Fills the overlay hint template with the live date as {0} and the local date as {1}, the reverse
 * of the parameter order.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class BoardDateOnlineOverlayCopyPresenter
{
    public static string FormatOverlayHint(string localYmd, string liveYmd)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("BoardDateOnlineOverlayFormatOverlayHint", "最新日期已在线对齐到 {0}（本地板 {1}，待数据包更新）"),
            liveYmd,
            localYmd);
}
