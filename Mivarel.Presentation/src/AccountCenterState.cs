using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>账户中心展示模型。</summary>
public sealed record AccountCenterState(
    bool IsLoggedIn,
    string LoginStatusText,
    string HintText,
    string OperationStatusText,
    AccountOperationStatusTone OperationStatusTone,
    string OperationRetryHintText,
    string RetryOperationButtonText,
    bool CanRetryLastOperation,
    bool IsOperationInProgress,
    string UserName,
    string UserId,
    string LoginId,
    string AuthCode,
    string SpecialAuth,
    string ConnectionText,
    string RealtimeModeText,
    IReadOnlyList<RecentFundViewRecord> RecentFunds,
    IReadOnlyList<FavoriteFundRecord> FavoriteFunds,
    bool RememberUsername,
    bool AutoLogin,
    string AppNodeBaseUrl,
    string VersionText);
