/*
 * Supplies the captions for the account assets side panel's expander and per-fund menu. Each
 * caption is looked up through UiMessages.Get by key, with a built-in Chinese default passed as
 * the second argument.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>账户资产侧栏展开区与刷新 per-fund 菜单文案。</summary>
public static class AccountAssetsPanelCopyPresenter
{
    /// <summary>
    /// These are expression-bodied getters, so UiMessages.Get runs on every access and nothing is
    /// cached here.
    /// </summary>
    public static string ViewFundTrades => UiMessages.Get("AccountAssetsPanelViewFundTrades", "查看基金交易");
    public static string ViewYieldCurve => UiMessages.Get("AccountAssetsPanelViewYieldCurve", "查看收益曲线");

    public static string ViewOriginalShare => UiMessages.Get(
        "AccountAssetsPanelViewOriginalShare",
        "查看原始份额");

    public static string OpenFundDetail => UiMessages.Get("AccountAssetsPanelOpenFundDetail", "转到个基视图");
    public static string ExportData => UiMessages.Get("AccountAssetsPanelExportData", "导出数据");
    public static string EditRecord => UiMessages.Get("AccountAssetsPanelEditRecord", "修改该条记录");
    public static string Refreshing => UiMessages.Get("AccountAssetsPanelRefreshing", "刷新中...");
    public static string Refresh => UiMessages.Get("AccountAssetsPanelRefresh", "刷新");

    public static string HistoryHoldingsDetail => UiMessages.Get(
        "AccountAssetsPanelHistoryHoldingsDetail",
        "历史持仓明细");

    /// <summary>
    /// The localized template's {0} receives the action tab name under invariant culture; with the
    /// default template, "买入" becomes "买入该基金".
    /// </summary>
    public static string FormatFundAction(string actionTab)
        => string.Format(System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("AccountAssetsPanelFormatFundAction", "{0}该基金"), actionTab);
}
