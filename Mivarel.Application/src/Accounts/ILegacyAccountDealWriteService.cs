/*
 * Write operations on the legacy account file. Every method takes the username and password, so
 * each call stands alone and the interface holds no session state. Writes cover single deals,
 * convert and purchase pairs, copy or transfer, and account-level fields. All writes return
 * LegacyAccountDealWriteResult. TryLoadFileAsync is the only read, and its result may be null.
 */
namespace Mivarel.Application.Accounts;

public interface ILegacyAccountDealWriteService
{
    /// <summary>
    /// Appends one deal described by a LegacyDealAppendRequest. TryUpdateDealAsync reuses the same
    /// request type.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryAppendDealAsync(
        string username,
        string password,
        LegacyDealAppendRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// Convert deals have their own request type, which TryUpdateConvertAsync also takes.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryAppendConvertAsync(
        string username,
        string password,
        LegacyConvertDealRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// 一次追加定投两端镜像（转出负额 + 转入正额，共谋主进程同包），保证本地与 NodeServer 的 MoneyBuyReq/MoneyTrans 同包落地。
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryAppendPurchaseAsync(
        string username,
        string password,
        LegacyPurchaseDealRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// Creates an account from its name alone; the caller supplies no account id.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryCreateAccountAsync(
        string username,
        string password,
        string accountName,
        CancellationToken cancellationToken);

    /// <summary>
    /// Only read here. The result is nullable, so callers must handle missing file data before
    /// using it.
    /// </summary>
    Task<LegacyAccountFileData?> TryLoadFileAsync(string username, string password, CancellationToken cancellationToken);

    /// <summary>
    /// Account ids are int on this interface but uint in IAccountHealthPrefClient and
    /// IAccountSyncBaseStore, so ids passed between them need a conversion.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TrySetDefaultAccountAsync(
        string username,
        string password,
        int accountId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Renames the account with the given int id.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryRenameAccountAsync(
        string username,
        string password,
        int accountId,
        string newName,
        CancellationToken cancellationToken);

    /// <summary>
    /// There is no separate accountId parameter; the whole change is carried by
    /// LegacyAccountDetailsUpdate.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryUpdateAccountDetailsAsync(
        string username,
        string password,
        LegacyAccountDetailsUpdate update,
        CancellationToken cancellationToken);

    /// <summary>
    /// Risk tolerance and the instant-liquidity flag are the same two fields that
    /// IAccountHealthPrefClient.SetPrefAsync writes remotely.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryUpdateRiskToleranceAsync(
        string username,
        string password,
        int accountId,
        ClientRiskTolerance riskTolerance,
        CancellationToken cancellationToken);

    Task<LegacyAccountDealWriteResult> TryUpdateNeedInstantLiquidityAsync(
        string username,
        string password,
        int accountId,
        bool needInstantLiquidity,
        CancellationToken cancellationToken);

    Task<LegacyAccountDealWriteResult> TrySoftDeleteAccountAsync(
        string username,
        string password,
        int accountId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Deal ids are int, like account ids on this interface.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryDeleteDealAsync(
        string username,
        string password,
        int dealId,
        CancellationToken cancellationToken);

    Task<LegacyAccountDealWriteResult> TryUpdateDealAsync(
        string username,
        string password,
        int dealId,
        LegacyDealAppendRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// This method takes eitherDealId, while the other deal methods take dealId.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryUpdateConvertAsync(
        string username,
        string password,
        int eitherDealId,
        LegacyConvertDealRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// Copy and transfer share one method. deleteFromSource false copies the deal to
    /// destinationAccountId; true also removes it from the source.
    /// </summary>
    Task<LegacyAccountDealWriteResult> TryCopyOrTransferDealAsync(
        string username,
        string password,
        int dealId,
        int destinationAccountId,
        bool deleteFromSource,
        CancellationToken cancellationToken);
}
