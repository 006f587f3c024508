/*
 * Builds the research report status text: one line for an opened report and a prefixed failure
 * message.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>MainWindow 研报主入口文案（v3.0.5 / v3.0.6 着色）。</summary>
public static class MainWindowResearchReportCopyPresenter
{
    /// <summary>
    /// The surrounding wording is a fixed literal, not fetched by key; only the source name comes
    /// from ResearchReportListCopyPresenter.
    /// </summary>
    public static string OpenedStatus =>
        "研报：策略报告与新基点评（" + ResearchReportListCopyPresenter.ResearchCenterSource + "）";

    public static string OpenFailedPrefix =>
        UiMessages.Get("MainWindowResearchReportOpenFailedPrefix", "研报打开失败：");

    public static string FormatOpenFailed(string message) => OpenFailedPrefix + message;
}
