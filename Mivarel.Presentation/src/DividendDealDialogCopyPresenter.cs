/*
 * Supplies the dividend-entry dialog's field labels and validation prompts. Each is looked up by
 * key through UiMessages.Get, with the built-in Chinese text passed as the fallback. The
 * properties are expression-bodied, so the lookup runs again on every read.
 */
namespace Mivarel.Presentation;

/// <summary>分红录入弹窗确认校验提示（产品语气）。无 Win32 依赖。</summary>
public static class DividendDealDialogCopyPresenter
{
    public static string AmountOptional =>
        Application.Ui.UiMessages.Get("DividendDealDialogAmountOptional", "金额（可选）");

    public static string DividendAmountYuan =>
        Application.Ui.UiMessages.Get("DividendDealDialogDividendAmountYuan", "分红金额（元）");

    public static string NoDividendThatDay =>
        Application.Ui.UiMessages.Get("DividendDealDialogNoDividendThatDay",
            "当日没有分红！该日无分红数据，无法录入。");

    public static string ZeroShareNeedHolding =>
        Application.Ui.UiMessages.Get("DividendDealDialogZeroShareNeedHolding",
            "该日该基金份额为0！请先录入持仓，再录分红。");
}
