/*
 * Loads the main workspace status bar state from the app node API in one pass. When both username
 * and password are present, it logs in and then checks that login with the returned token.
 * Otherwise it requests an access token for "0" and "desktop" without logging in. Either token is
 * then used to read the market state, which becomes the left and middle texts. Any exception from
 * these calls, including cancellation, gives an offline state with an empty token instead of
 * propagating.
 */
using Mivarel.Application.AppNode;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>主工作区状态条：有登录凭据时先登录，再读取市场状态。</summary>
public sealed class MainStatusPresenter
{
    private readonly IAppNodeApiClient _apiClient;

    public static string DefaultRightText => MainStatusCopyPresenter.DefaultRightText;

    public MainStatusPresenter(IAppNodeApiClient apiClient)
    {
        _apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
    }

    public async Task<MainStatusState> LoadAsync(MainStatusLoadOptions options, CancellationToken cancellationToken)
    {
        try
        {
            AppNodeLoginResult? loginResult = null;
            AppNodeLoginCheckResult? checkResult = null;
            string token;
            // Version is not part of this test, so credentials with an empty version still take
            // the login path.
            if (options.HasLoginCredentials)
            {
                loginResult = await _apiClient.LoginAsync(options.Username, options.Password, options.Version, cancellationToken);
                // The check has to follow the login because it needs the token and user id the
                // login returned.
                checkResult = await _apiClient.CheckLoginAsync(loginResult.Token, loginResult.UserId, cancellationToken);
                token = loginResult.Token;
            }
            else
            {
                token = await _apiClient.IssueAccessTokenAsync("0", "desktop", cancellationToken);
            }

            var snap = await _apiClient.GetMarketStateAsync(token, cancellationToken);
            // Blank or whitespace values are replaced, so the left text never has an empty slot;
            // for example, phase "" gives "指数：T1 unknown".
            var tradeDay = string.IsNullOrWhiteSpace(snap.TradeDay) ? "未知交易日" : snap.TradeDay;
            var phase = string.IsNullOrWhiteSpace(snap.MarketPhase) ? "unknown" : snap.MarketPhase;
            // DailySettled alone picks the middle text, and the snapshot version is shown in both
            // cases.
            var middle = snap.DailySettled
                ? $"跑马灯：市场状态正常（version={snap.Version}）"
                : $"跑马灯：待结算（version={snap.Version}）";

            // Both results are non-null only on the login path, where each is assigned after its
            // awaited call succeeds.
            if (loginResult is not null && checkResult is not null)
            {
                // IsPaid is true if either response says so. Membership dates prefer the check
                // result and fall back to the login result when the check's value is blank.
                // FeatureAccess is left null.
                return new MainStatusState(
                    "指数：" + tradeDay + " " + phase,
                    middle,
                    DefaultRightText,
                    loginResult.Token,
                    IsLoggedIn: true,
                    UserName: loginResult.Name,
                    UserId: checkResult.UserId,
                    LoginId: checkResult.LoginId,
                    AuthCode: loginResult.AuthCode,
                    SpecialAuth: loginResult.SpecialAuth,
                    IsPaid: checkResult.IsPaid || loginResult.IsPaid,
                    MemberStart: string.IsNullOrWhiteSpace(checkResult.MemberStart) ? loginResult.MemberStart : checkResult.MemberStart,
                    MemberEnd: string.IsNullOrWhiteSpace(checkResult.MemberEnd) ? loginResult.MemberEnd : checkResult.MemberEnd,
                    FeatureAccess: null);
            }

            // The anonymous state keeps the issued token but leaves IsLoggedIn false and every
            // user field empty.
            return new MainStatusState("指数：" + tradeDay + " " + phase, middle, DefaultRightText, token, false, "", "", "", "", "", false, "", "", null);
        }
        catch
        {
            // The offline state carries an empty token, so it holds no usable access token.
            return new MainStatusState(
                "指数：离线",
                "跑马灯：接口不可用，使用本地占位数据",
                DefaultRightText,
                string.Empty,
                false,
                "",
                "",
                "",
                "",
                "",
                false,
                "",
                "",
                null);
        }
    }
}

/// <summary>
/// Empty has all three fields blank, so HasLoginCredentials is false and LoadAsync takes the
/// anonymous token path.
/// </summary>
public sealed record MainStatusLoadOptions(string Username, string Password, string Version)
{
    public static MainStatusLoadOptions Empty { get; } = new(string.Empty, string.Empty, string.Empty);

    public bool HasLoginCredentials =>
        !string.IsNullOrWhiteSpace(Username) &&
        !string.IsNullOrWhiteSpace(Password);
}

/// <summary>
/// Only the three texts are required; the other fields default to empty strings, false or null, as
/// in the anonymous and offline states.
/// </summary>
public sealed record MainStatusState(
    string LeftText,
    string MidText,
    string RightText,
    string AccessToken = "",
    bool IsLoggedIn = false,
    string UserName = "",
    string UserId = "",
    string LoginId = "",
    string AuthCode = "",
    string SpecialAuth = "",
    bool IsPaid = false,
    string MemberStart = "",
    string MemberEnd = "",
    PaidFeatureAccess? FeatureAccess = null);
