/*
 * Tests the shell presenters: tray close handling and the run-at-startup value, link-monitor
 * counts and status-bar health text. It also covers the upgrade delta-baseline check, the backend
 * base-URL allowlist and base-URI resolution. All are pure static calls on literal inputs.
 */
using Mivarel.Application.Diagnostics;
using Mivarel.Application.Ui;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Tray and run-at-startup, link monitor and status-bar health, upgrade and endpoint allowlist.
public class NavChromeShellTests
{
    [Fact]
    public void Tray_HidesOnCloseAndQuotesRunAtStartupValue()
    {
        // Hiding needs the tray ready, no real exit requested and close-to-tray enabled.
        Assert.True(SystemTrayPresenter.ShouldHideToTray(trayReady: true, realExitRequested: false, closeToTrayEnabled: true));
        // A real exit request blocks hiding even with close-to-tray left at its default.
        Assert.False(SystemTrayPresenter.ShouldHideToTray(trayReady: true, realExitRequested: true));

        // The value is trimmed and keeps one pair of quotes around the path.
        var value = SystemTrayPresenter.BuildRunAtStartupValue(" \"C:\\a b\\x.exe\" ");
        Assert.Equal("\"C:\\a b\\x.exe\"", value);
        // The match ignores the quotes and letter case.
        Assert.True(SystemTrayPresenter.IsRunAtStartupEnabled(value, "c:\\A B\\x.exe"));

        // A blank exe path is a harmless mistake: no value, never enabled.
        Assert.Equal(string.Empty, SystemTrayPresenter.BuildRunAtStartupValue("  "));
        Assert.False(SystemTrayPresenter.IsRunAtStartupEnabled("", " "));
    }

    [Fact]
    public void LinkMonitor_CountsRowsAndStatusBarShowsHealth()
    {
        var rows = new[]
        {
            LinkMonitorPresenter.Ok("a", "A", 5, ""),
            LinkMonitorPresenter.Fail("b", "B", 9, "x"),
            LinkMonitorPresenter.Ok("c", "C", 1, ""),
            LinkMonitorPresenter.BuildOsOnlineRow(false),
        };

        // Two rows are ok; the failed row and the offline OS row give two failures; nothing is
        // skipped.
        var snapshot = LinkMonitorPresenter.Build(rows, DateTimeOffset.UnixEpoch, probeSucceeded: true);

        Assert.Equal(2, snapshot.OkCount);
        Assert.Equal(2, snapshot.FailCount);
        Assert.Equal(0, snapshot.SkipCount);
        Assert.Equal("重连 5s", StatusBarNetworkHealthTextPresenter.FormatLabel(StatusBarNetworkHealthState.Reconnecting, 5));
        // The degraded tooltip trims the reason before inserting it.
        Assert.Equal(
            "降级：基金公司名单未就绪（超时）。点击重试。",
            StatusBarNetworkHealthTextPresenter.FormatToolTip(StatusBarNetworkHealthState.Degraded, 0, " 超时 "));
    }

    [Fact]
    public void Upgrade_DeltaBaselineAndEndpointAllowlist()
    {
        // A baseline is usable only when its version matches and its package kind is full; a delta
        // kind or text that does not parse as JSON is not.
        Assert.True(ProgramUpgradeDeltaBaselinePresenter.IsDeltaBaselineUsable("{\"version\":\"1.2.3\",\"package_kind\":\"full\"}", "1.2.3"));
        Assert.False(ProgramUpgradeDeltaBaselinePresenter.IsDeltaBaselineUsable("{\"version\":\"1.2.3\",\"package_kind\":\"delta\"}", "1.2.3"));
        Assert.False(ProgramUpgradeDeltaBaselinePresenter.IsDeltaBaselineUsable("{not json", "1.2.3"));

        // An allowed host keeps scheme, host and port and drops the path and query; a host off the
        // list clears to empty.
        Assert.Equal("https://hq.fundgateway.example:8443", AppNodeBaseUrlAllowlistPresenter.SanitizeOrClear("https://hq.fundgateway.example:8443/api?x=1"));
        Assert.Equal(string.Empty, AppNodeBaseUrlAllowlistPresenter.SanitizeOrClear("https://other.example"));
        // A URL that carries user info is refused even when its host is allowed.
        Assert.False(AppNodeBaseUrlAllowlistPresenter.IsAllowed("https://user@hq.fundgateway.example"));

        // Configuration wins; a bad configured string falls back to ip + port, then the default.
        Assert.Equal(new Uri("http://127.0.0.1:8812/"), BackendApiBaseUriPresenter.Resolve("not a uri", "127.0.0.1", 8812, "http://127.0.0.1:1/"));
        // A null configured value and a whitespace ip skip both earlier choices, so the default is
        // used.
        Assert.Equal(new Uri("http://127.0.0.1:1/"), BackendApiBaseUriPresenter.Resolve(null, " ", 8812, "http://127.0.0.1:1/"));
    }
}
