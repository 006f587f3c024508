/*
 * Turns link-monitor probe results into display data. The Build*Row, Ok, Fail and Skip helpers
 * create LinkMonitorRow records, and FormatValue renders one row as a cell string. Build tallies
 * statuses across the rows and pairs the counts with summary and refresh texts from
 * LinkMonitorCopyPresenter in a LinkMonitorSnapshot.
 */
using System.Globalization;
using System.Text;
using Mivarel.Application.Diagnostics;

namespace Mivarel.Presentation;

public static class LinkMonitorPresenter
{
    /// <summary>
    /// Any status outside Ok, Fail and Skip is shown as "?" instead of throwing.
    /// </summary>
    public static string FormatStatusLabel(LinkMonitorRowStatus status)
    {
        return status switch
        {
            LinkMonitorRowStatus.Ok => LinkMonitorCopyPresenter.StatusOk,
            LinkMonitorRowStatus.Fail => LinkMonitorCopyPresenter.StatusFail,
            LinkMonitorRowStatus.Skip => LinkMonitorCopyPresenter.StatusSkip,
            _ => "?"
        };
    }

    public static string FormatValue(LinkMonitorRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        var label = FormatStatusLabel(row.Status);
        // A negative elapsed time is shown as "-". Zero is still a real value, so 0 gives "0ms"
        // and 42 gives "42ms".
        var elapsed = row.ElapsedMs >= 0
            ? row.ElapsedMs.ToString(CultureInfo.InvariantCulture) + "ms"
            : "-";
        // Blank or whitespace-only detail is dropped together with its separator. Fail with 120
        // and "  timeout " gives "<fail label> 120ms | timeout", while an empty detail gives just
        // "<fail label> 120ms".
        var detail = string.IsNullOrWhiteSpace(row.Detail) ? string.Empty : row.Detail.Trim();
        if (detail.Length == 0)
        {
            return label + " " + elapsed;
        }

        return label + " " + elapsed + " | " + detail;
    }

    public static LinkMonitorSnapshot Build(
        IReadOnlyList<LinkMonitorRow> rows,
        DateTimeOffset refreshedAt,
        bool probeSucceeded)
    {
        ArgumentNullException.ThrowIfNull(rows);

        var ok = 0;
        var fail = 0;
        var skip = 0;
        // Statuses outside the three known values fall through the switch uncounted, so ok + fail
        // + skip can be less than rows.Count.
        foreach (var row in rows)
        {
            switch (row.Status)
            {
                case LinkMonitorRowStatus.Ok:
                    ok++;
                    break;
                case LinkMonitorRowStatus.Fail:
                    fail++;
                    break;
                case LinkMonitorRowStatus.Skip:
                    skip++;
                    break;
            }
        }

        var summary = LinkMonitorCopyPresenter.FormatSummary(ok, fail, skip);
        // Only probeSucceeded picks the refresh text and the counts play no part, so failed rows
        // under a successful probe still read as success.
        var refreshText = probeSucceeded
            ? LinkMonitorCopyPresenter.FormatRefreshOk(refreshedAt)
            : LinkMonitorCopyPresenter.FormatRefreshPartialFail(refreshedAt);

        return new LinkMonitorSnapshot(refreshedAt, rows, ok, fail, skip, summary, refreshText);
    }

    /// <summary>
    /// The session row is always marked Ok with 0 ms, even when logged out; the login state lives
    /// only in the detail text. That text is built from non-blank, trimmed parts in a fixed order,
    /// so logged in, user "u1" and version "2.1" give "已登录 | 用户=u1 | ver=2.1" with the default
    /// texts.
    /// </summary>
    public static LinkMonitorRow BuildSessionRow(
        bool isLoggedIn,
        string? userName,
        string? userId,
        string? loginId,
        string? realtimeModeText,
        string? clientVersion)
    {
        var sb = new StringBuilder();
        sb.Append(isLoggedIn ? LinkMonitorCopyPresenter.LoggedIn : LinkMonitorCopyPresenter.LoggedOut);
        if (!string.IsNullOrWhiteSpace(userName))
        {
            sb.Append(LinkMonitorCopyPresenter.UserPrefix).Append(userName.Trim());
        }

        if (!string.IsNullOrWhiteSpace(userId))
        {
            sb.Append(" | UserId=").Append(userId.Trim());
        }

        if (!string.IsNullOrWhiteSpace(loginId))
        {
            sb.Append(" | LoginId=").Append(loginId.Trim());
        }

        if (!string.IsNullOrWhiteSpace(realtimeModeText))
        {
            sb.Append(" | ").Append(realtimeModeText.Trim());
        }

        if (!string.IsNullOrWhiteSpace(clientVersion))
        {
            sb.Append(" | ver=").Append(clientVersion.Trim());
        }

        return new LinkMonitorRow(
            "session",
            LinkMonitorCopyPresenter.SessionTitle,
            LinkMonitorRowStatus.Ok,
            ElapsedMs: 0,
            sb.ToString());
    }

    /// <summary>
    /// Online rows use the untranslated literal "InternetAccess", while offline rows use looked-up
    /// text.
    /// </summary>
    public static LinkMonitorRow BuildOsOnlineRow(bool osOnline)
    {
        return new LinkMonitorRow(
            "os",
            LinkMonitorCopyPresenter.OsTitle,
            osOnline ? LinkMonitorRowStatus.Ok : LinkMonitorRowStatus.Fail,
            ElapsedMs: 0,
            osOnline ? "InternetAccess" : LinkMonitorCopyPresenter.NoInternetAccess);
    }

    public static LinkMonitorRow BuildCrmRow(bool crmReady)
    {
        return new LinkMonitorRow(
            "crm",
            LinkMonitorCopyPresenter.BizApiTitle,
            crmReady ? LinkMonitorRowStatus.Ok : LinkMonitorRowStatus.Fail,
            ElapsedMs: 0,
            crmReady ? LinkMonitorCopyPresenter.CompanyListReady : LinkMonitorCopyPresenter.CompanyListNotReady);
    }

    public static LinkMonitorRow Ok(string id, string name, int elapsedMs, string detail) =>
        new(id, name, LinkMonitorRowStatus.Ok, elapsedMs, detail);

    public static LinkMonitorRow Fail(string id, string name, int elapsedMs, string detail) =>
        new(id, name, LinkMonitorRowStatus.Fail, elapsedMs, detail);

    /// <summary>
    /// Skip rows get 0 ms, so FormatValue shows "0ms" for them, not "-".
    /// </summary>
    public static LinkMonitorRow Skip(string id, string name, string detail) =>
        new(id, name, LinkMonitorRowStatus.Skip, ElapsedMs: 0, detail);
}
