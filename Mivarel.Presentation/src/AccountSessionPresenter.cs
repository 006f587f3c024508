/*
 * Builds AccountSessionState records from three sources: a main status snapshot, a cloud login
 * together with its check result, or no session at all. Logged-out states carry empty strings,
 * IsPaid false and null feature access. Logged-in states copy or merge the source fields.
 * BuildDefaultLoggedOut is BuildLoggedOut with the anonymous-access text.
 */
using System;
using Mivarel.Application.Accounts;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>从主页状态或云登录结果投影账户会话。</summary>
public sealed class AccountSessionPresenter
{
    public AccountSessionState BuildFromMainStatus(MainStatusState status)
    {
        ArgumentNullException.ThrowIfNull(status);
        // Trim only strips the outer ends, so when both texts are empty the result is a lone "|"
        // rather than empty.
        var detail = $"{status.LeftText} | {status.MidText}".Trim();
        if (!status.IsLoggedIn)
        {
            return BuildLoggedOut(detail);
        }

        // The fields are copied from the status as they are, with no trimming or null-to-empty
        // handling, unlike BuildLoggedIn.
        return new AccountSessionState(
            IsLoggedIn: true,
            AccessToken: status.AccessToken,
            UserName: status.UserName,
            UserId: status.UserId,
            LoginId: status.LoginId,
            AuthCode: status.AuthCode,
            SpecialAuth: status.SpecialAuth,
            ConnectionText: detail,
            IsPaid: status.IsPaid,
            MemberStart: status.MemberStart,
            MemberEnd: status.MemberEnd,
            FeatureAccess: status.FeatureAccess);
    }

    public AccountSessionState BuildLoggedIn(string? accessToken, AppNodeLoginResult login,
        AppNodeLoginCheckResult check, string connectionText)
    {
        ArgumentNullException.ThrowIfNull(login);
        ArgumentNullException.ThrowIfNull(check);

        // The session is paid if either the login or the check says so.
        var paid = login.IsPaid || check.IsPaid;
        // The check's membership dates take priority unless they are null, empty or whitespace;
        // then the login's value is used, and a remaining null becomes empty when the record is
        // built.
        var memberStart = !string.IsNullOrWhiteSpace(check.MemberStart) ? check.MemberStart : login.MemberStart;
        var memberEnd = !string.IsNullOrWhiteSpace(check.MemberEnd) ? check.MemberEnd : login.MemberEnd;
        // Feature access falls back from the check, to the login, to access derived from the
        // merged paid flag.
        var features = MapFeatureAccess(check.FeatureAccess) ?? MapFeatureAccess(login.FeatureAccess)
            ?? PaidFeatureAccess.FromIsPaid(paid);

        // UserId and LoginId come from the check, while name and auth codes come from the login.
        // The token and connection text are trimmed, with null turned into empty.
        return new AccountSessionState(
            IsLoggedIn: true,
            AccessToken: accessToken?.Trim() ?? string.Empty,
            UserName: login.Name,
            UserId: check.UserId,
            LoginId: check.LoginId,
            AuthCode: login.AuthCode,
            SpecialAuth: login.SpecialAuth,
            ConnectionText: connectionText?.Trim() ?? string.Empty,
            IsPaid: paid,
            MemberStart: memberStart ?? string.Empty,
            MemberEnd: memberEnd ?? string.Empty,
            FeatureAccess: features);
    }

    public AccountSessionState BuildLoggedOut(string connectionText)
    {
        return new AccountSessionState(
            IsLoggedIn: false,
            AccessToken: string.Empty,
            UserName: string.Empty,
            UserId: string.Empty,
            LoginId: string.Empty,
            AuthCode: string.Empty,
            SpecialAuth: string.Empty,
            ConnectionText: connectionText?.Trim() ?? string.Empty,
            IsPaid: false,
            MemberStart: string.Empty,
            MemberEnd: string.Empty,
            FeatureAccess: null);
    }

    public AccountSessionState BuildDefaultLoggedOut()
    {
        return BuildLoggedOut(AccountRefreshStatusCopyPresenter.AnonymousAccess);
    }

    /// <summary>
    /// Null maps to null, so the ?? chain in BuildLoggedIn can fall through to the next source.
    /// </summary>
    private static PaidFeatureAccess? MapFeatureAccess(AppNodePaidFeatureAccess? src)
    {
        if (src is null)
        {
            return null;
        }

        return new PaidFeatureAccess(
            MarketTrend: src.MarketTrend,
            AccountDiagnosis: src.AccountDiagnosis,
            AccountMulti: src.AccountMulti,
            IndexAiReadout: src.IndexAiReadout,
            RiskPortfolio: src.RiskPortfolio);
    }
}
