using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>MainWindow 菜单分析复用基金动作文案（v3.0.6）。</summary>
public static class MainWindowMenuFundActionsCopyPresenter
{
    public static string NeedSelectOrOpenFund => UiMessages.Get("MainWindowMenuFundActionsNeedSelectOrOpenFund", "请先选中或打开一只基金"); // dotnet-ui-copy-ignore: ASCII 引号与指令说明
    /// <summary>
    /// This reuses SingleFundAnalysis from the main chrome instead of its own key, so relabeling
    /// that entry changes this text too.
    /// </summary>
    public static string FormatFundAnalysis(string fundCode, string fundName) =>
        $"{MainChromeDefinitionCopyPresenter.SingleFundAnalysis}：{fundCode} {fundName}"; // dotnet-ui-copy-ignore: 文案模板
}
