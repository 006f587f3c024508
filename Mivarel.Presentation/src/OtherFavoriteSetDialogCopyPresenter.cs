/*
 * Supplies the dialog texts for choosing another favorite set, each read from UiMessages with a
 * Chinese default. FormatFundCount fills the count into an invariant-culture template, so with the
 * default template a count of 3 gives "3 只基金".
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class OtherFavoriteSetDialogCopyPresenter
{
    public static string SelectListHint =>
        UiMessages.Get("OtherFavoriteSetDialogSelectListHint", "请选择列表");

    public static string ZeroFunds =>
        UiMessages.Get("OtherFavoriteSetDialogZeroFunds", "0 只基金");

    public static string FormatFundCount(int count) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("OtherFavoriteSetDialogFormatFundCount", "{0} 只基金"),
            count);
}
