/*
 * Decides paid status and feature access for a user and builds the text shown when a paid feature
 * is refused. Date-based membership checks an inclusive start-to-end window, with the dates
 * optionally parsed from strings. Feature access prefers an explicit PaidFeatureAccess and
 * otherwise derives one from the paid flag. Prompt text is a per-feature message plus an expired
 * notice when the member end date has passed.
 */
using System;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>付费会员权益判定（与 UserInfo 字段一致）。</summary>
public static class UserEntitlement
{
    public static string PromptTitle => UserEntitlementCopyPresenter.PromptTitle;

    public static bool IsPaidOn(DateOnly today, DateOnly? start, DateOnly? end)
    {
        // A missing bound, or an end date before the start date, means not paid.
        if (start is null || end is null)
            return false;
        if (end.Value < start.Value)
            return false;
        // Both ends are inclusive, so a range whose start and end fall on the same day counts as
        // paid on that day.
        return start.Value <= today && today <= end.Value;
    }

    public static bool IsPaidOn(DateOnly today, string? start, string? end)
        => IsPaidOn(today, ParseDate(start), ParseDate(end));

    public static DateOnly? ParseDate(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;
        // Text that DateOnly.TryParse rejects gives null, which IsPaidOn treats as unpaid.
        return DateOnly.TryParse(value.Trim(), out var d) ? d : null;
    }

    public static bool IsPaid(string? authCode)
    {
        if (string.IsNullOrWhiteSpace(authCode))
            return false;
        var t = authCode.Trim();
        // Any character other than '0' after trimming means paid, so '000' is unpaid while '0010'
        // or 'x' is paid.
        foreach (var ch in t)
        {
            if (ch != '0')
                return true;
        }

        return false;
    }

    public static string PromptBody(PaidFeature feature, string? memberEnd = null, DateOnly? today = null)
    {
        // Features without a dedicated message fall through to the generic text.
        var head = feature switch
        {
            PaidFeature.MarketTrend => UserEntitlementCopyPresenter.MarketTrend,
            PaidFeature.AccountDiagnosis => UserEntitlementCopyPresenter.AccountDiagnosis,
            PaidFeature.AccountMulti => UserEntitlementCopyPresenter.AccountMulti,
            PaidFeature.IndexAiReadout => UserEntitlementCopyPresenter.IndexAiReadout,
            PaidFeature.RiskPortfolio => UserEntitlementCopyPresenter.RiskPortfolio,
            _ => UserEntitlementCopyPresenter.Generic
        };
        return head + ExpirySuffix(memberEnd, today);
    }

    public static bool CanUse(PaidFeature feature, AccountSessionState? session)
    {
        // A missing or logged-out session can use no paid feature, whatever access data it
        // carries.
        if (session is null || !session.IsLoggedIn)
            return false;
        // An explicit FeatureAccess takes precedence; IsPaid is used only to build access when
        // FeatureAccess is null.
        var access = session.FeatureAccess ?? PaidFeatureAccess.FromIsPaid(session.IsPaid);
        return access.CanUse(feature);
    }

    /// <summary>
    /// Follows the same precedence as the session overload but makes no login check.
    /// </summary>
    public static bool CanUse(PaidFeature feature, bool isPaid, PaidFeatureAccess? featureAccess)
    {
        var access = featureAccess ?? PaidFeatureAccess.FromIsPaid(isPaid);
        return access.CanUse(feature);
    }

    private static string ExpirySuffix(string? memberEnd, DateOnly? today = null)
    {
        // A missing or unparseable end date adds no suffix.
        if (ParseDate(memberEnd) is not { } end)
            return string.Empty;
        // When no day is passed, the local date is used; passing one lets the caller fix the day
        // the comparison uses.
        var now = today ?? DateOnly.FromDateTime(DateTime.Today);
        // The end day itself still counts as active, and only an end strictly before today appends
        // the expired text.
        if (end >= now)
            return string.Empty;
        return UserEntitlementCopyPresenter.ExpiredSuffix;
    }
}
