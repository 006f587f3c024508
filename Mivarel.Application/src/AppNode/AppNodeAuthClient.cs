/*
 * Defines immutable records for a login result with its paid feature flags and for an upgrade
 * check, plus an exception that carries the upgrade details. The exception turns the upgrade info
 * into its message, so callers can both show the text and read the update fields.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace Mivarel.Application.AppNode;

public sealed record AppNodeLoginResult(
    string Token,
    string UserId,
    string Name,
    string AuthCode,
    string SpecialAuth,
    string LoginId,
    bool IsPaid = false,
    string MemberStart = "",
    string MemberEnd = "",
    AppNodePaidFeatureAccess? FeatureAccess = null);

public sealed record AppNodePaidFeatureAccess(
    bool MarketTrend = false,
    bool AccountDiagnosis = false,
    bool AccountMulti = false,
    bool IndexAiReadout = false,
    bool RiskPortfolio = false);

public sealed record AppNodeUpgradeCheckResult(AppNodeUpgradeInfo Info)
{
    /// <summary>
    /// Any nonzero Code, positive or negative, counts as needing an upgrade.
    /// </summary>
    public bool NeedsUpgrade => Info.Code != 0;
}

public sealed record AppNodeUpgradeInfo(
    int Code,
    bool Force,
    string Message,
    string LatestVersion,
    string MinSupportedVersion,
    string Mode,
    string UpdateUrl,
    string WinuiFullUrl,
    string WinuiManifestUrl,
    string WinuiDeltaUrl,
    string WinuiDeltaFrom,
    string WinuiFullSha256,
    string WinuiManifestSha256,
    string WinuiDeltaSha256);

public sealed class AppNodeUpgradeRequiredException : Exception
{
    public AppNodeUpgradeInfo Info { get; }

    public AppNodeUpgradeRequiredException(AppNodeUpgradeInfo info)
        : base(!string.IsNullOrWhiteSpace(info.Message) ? info.Message : info.Force ? "必须更新后才能继续" : "发现新版本")
    {
        Info = info;
    }
}
