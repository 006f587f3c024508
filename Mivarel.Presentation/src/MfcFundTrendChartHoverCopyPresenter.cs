/*
 * Hover date prefix, looked up by key with a fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class MfcFundTrendChartHoverCopyPresenter
{
    public static string DatePrefix => UiMessages.Get("MfcFundTrendChartHoverDatePrefix", "日期:");
}
