/*
 * Client for the AppNode API. Login, upgrade check, registration and password recovery take no
 * access token. Every market, home, fund and profile call takes one, obtained from login or
 * IssueAccessTokenAsync. Market data calls pack codes into one string and use a long sinceVersion.
 * Optional parameters such as assetType carry defaults.
 */
namespace Mivarel.Application.AppNode;

public interface IAppNodeApiClient
{
    Task<string> IssueAccessTokenAsync(string userId, string name, CancellationToken cancellationToken);
    /// <summary>
    /// The client version string is sent along with the credentials.
    /// </summary>
    Task<AppNodeLoginResult> LoginAsync(string username, string password, string version, CancellationToken cancellationToken);
    /// <summary>
    /// Same parameters and result type as LoginAsync; callers choose this one to bypass an optional
    /// upgrade.
    /// </summary>
    Task<AppNodeLoginResult> LoginAllowingOptionalUpgradeBypassAsync(string username, string password, string version, CancellationToken cancellationToken);
    Task<AppNodeUpgradeCheckResult> CheckUpgradeAsync(string version, CancellationToken cancellationToken);
    /// <summary>
    /// Checks an existing login with a token and user id, without credentials.
    /// </summary>
    Task<AppNodeLoginCheckResult> CheckLoginAsync(string accessToken, string userId, CancellationToken cancellationToken);
    Task<AppNodeRegisterResult> RegisterAsync(string username, string password, string email, string mobileno, CancellationToken cancellationToken);
    Task<AppNodeForgotSendCodeResult> ForgotSendCodeAsync(string username, CancellationToken cancellationToken);
    /// <summary>
    /// ForgotResetAsync takes an updateCode, while ForgotResetByContactAsync takes a contact value
    /// instead.
    /// </summary>
    Task<AppNodeForgotVerifyCodeResult> ForgotVerifyCodeAsync(string username, string code, CancellationToken cancellationToken);
    Task ForgotResetAsync(string username, string password, string updateCode, CancellationToken cancellationToken);
    Task ForgotResetByContactAsync(string username, string contact, string password, CancellationToken cancellationToken);
    Task<MarketStateSnapshot> GetMarketStateAsync(string accessToken, CancellationToken cancellationToken);
    /// <summary>
    /// codes is a single string, not a list. The from and to dates are nullable. sinceVersion is a
    /// long, the same type IIndexDailyCursorStore keeps. assetType defaults to index.
    /// </summary>
    Task<MarketDailyBatch> GetMarketDailyAsync(string accessToken, string codes, string? fromDate, string? toDate, long sinceVersion, CancellationToken cancellationToken, string? assetType = "index");
    Task<MarketCatalogBatch> GetMarketCatalogAsync(string accessToken, string? group, CancellationToken cancellationToken);
    /// <summary>
    /// Minute bars add optional days, tf and exactDate, which defaults to false. tradeDate is
    /// nullable.
    /// </summary>
    Task<MarketMinuteBatch> GetMarketMinuteAsync(string accessToken, string codes, string? tradeDate, long sinceVersion, CancellationToken cancellationToken, string? assetType = "index", int? days = null, string? tf = null, bool exactDate = false);
    /// <summary>
    /// Quotes follow the same codes, trade date and sinceVersion pattern as minute bars.
    /// </summary>
    Task<MarketQuoteBatch> GetMarketQuoteAsync(string accessToken, string codes, string? tradeDate, long sinceVersion, CancellationToken cancellationToken, string? assetType = "index");
    Task<HomeSnapshotData> GetHomeSnapshotAsync(string accessToken, CancellationToken cancellationToken);
    /// <summary>
    /// Dates are strings. kind and universe default to null.
    /// </summary>
    Task<FundNavHistoryBatch> GetFundNavHistoryAsync(string accessToken, string fundCode, string? fromDate, string? toDate, CancellationToken cancellationToken, string? kind = null, string? universe = null);
    /// <summary>
    /// Board NAV as of one date requires kind and universe, unlike fund NAV history where both are
    /// optional.
    /// </summary>
    Task<FundBoardNavAsOfBatch> GetBoardNavAsOfAsync(string accessToken, string date, string kind, string universe, CancellationToken cancellationToken);
    Task<UserProfileSnapshot> GetProfileAsync(string accessToken, CancellationToken cancellationToken);
    /// <summary>
    /// All four profile fields are passed together in one call.
    /// </summary>
    Task UpdateProfileAsync(string accessToken, string email, string mobileno, string landline, string workUnit, CancellationToken cancellationToken);
    /// <summary>
    /// Requires the current password alongside the token.
    /// </summary>
    Task ChangePasswordAsync(string accessToken, string currentPassword, string newPassword, CancellationToken cancellationToken);
}
