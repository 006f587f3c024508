/*
 * Immutable result records for registration, forgotten-credential code sending and verification,
 * and login checks, each carrying plain string values.
 */
namespace Mivarel.Application.AppNode;

public sealed record AppNodeRegisterResult(
    string UserId,
    string Name,
    string Email,
    string Mobileno,
    string Message);

public sealed record AppNodeForgotSendCodeResult(
    string Message,
    string EmailHint);

public sealed record AppNodeForgotVerifyCodeResult(
    string Username,
    string UpdateCode,
    string Message);

/// <summary>
/// Only the user and login ids are required; otherwise it reports an unpaid member with empty dates
/// and no feature access.
/// </summary>
public sealed record AppNodeLoginCheckResult(
    string UserId,
    string LoginId,
    bool IsPaid = false,
    string MemberStart = "",
    string MemberEnd = "",
    AppNodePaidFeatureAccess? FeatureAccess = null);
