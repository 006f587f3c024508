/*
 * Supplies the texts the account pages show before any refresh by forwarding to the refresh-text
 * and realtime-status helpers.
 */
namespace Mivarel.Presentation;

public static class AccountPageInitialTextPresenter
{
    public static string BuildAssetsHintText()
        => AccountPageRefreshTextHelper.BuildAssetsInitialHintText();

    public static string BuildReportHintText()
        => AccountPageRefreshTextHelper.BuildReportInitialHintText();

    public static string BuildRealtimeModeText()
        => AccountRealtimeStatusTextHelper.BuildInitialModeText();
}
