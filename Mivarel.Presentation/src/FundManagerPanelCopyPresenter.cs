/*
 * Supplies the column headers for the manager detail tables. The first six match the index row
 * fields and the last four match the change row fields. Each property looks up a UiMessages key
 * with a built-in Chinese text, and because the properties are expression-bodied, the lookup runs
 * again on every read.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>基金经理详情页明细表列头。</summary>
public static class FundManagerPanelCopyPresenter
{
    public static string ColName => UiMessages.Get("FundManagerPanelColName", "姓名");
    public static string ColCurrentCompany => UiMessages.Get("FundManagerPanelColCurrentCompany", "现任公司");
    public static string ColStar => UiMessages.Get("FundManagerPanelColStar", "星级");
    public static string ColActiveFunds => UiMessages.Get("FundManagerPanelColActiveFunds", "在管产品");
    public static string ColCareerStart => UiMessages.Get("FundManagerPanelColCareerStart", "从业起始");
    public static string ColEducation => UiMessages.Get("FundManagerPanelColEducation", "学历");
    /// <summary>
    /// These four headers belong to the manager change table, in the same order as
    /// FundManagerChangeRowView.
    /// </summary>
    public static string ColFundCode => UiMessages.Get("FundManagerPanelColFundCode", "基金代码");
    public static string ColFundName => UiMessages.Get("FundManagerPanelColFundName", "基金名称");
    public static string ColManager => UiMessages.Get("FundManagerPanelColManager", "经理");
    public static string ColChangeDate => UiMessages.Get("FundManagerPanelColChangeDate", "变更日期");
}
