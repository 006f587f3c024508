/*
 * Provides the client book's display strings through UiMessages with Chinese fallbacks. The audit
 * formatters fill their templates under the invariant culture, so the audit text does not change
 * with the user's locale. A stamp "0101 09:30", actor "经理" and count 3 give "0101 09:30 经理 更新非基金产品
 * 3 条" with the fallback template.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class ClientBookCopyPresenter
{
    public static string EmptyDiagnosisSummary => UiMessages.Get("ClientBookEmptyDiagnosisSummary", "—");
    public static string DefaultAuditActor => UiMessages.Get("ClientBookDefaultAuditActor", "经理");

    public static string FormatSetRiskAudit(string stamp, string who, string riskDisplayName) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("ClientBookFormatSetRiskAudit", "{0} {1} 设置风险类型={2}"),
            stamp, who, riskDisplayName);

    public static string FormatUpdateOtherProductsAudit(string stamp, string who, int count) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("ClientBookFormatUpdateOtherProductsAudit", "{0} {1} 更新非基金产品 {2} 条"),
            stamp, who, count);
}
