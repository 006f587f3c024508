/*
 * Builds the Chinese status-bar text for favorite-fund sync: fixed messages are properties and
 * variable ones are string.Format calls, each template fetched from UiMessages.Get by a key
 * together with an inline text. Formatting uses the invariant culture. The Format methods that
 * report a failure cause take their fixed reason, recovery and tail wording from
 * AccountRemoteFailureCopyPresenter, so a given cause reads the same way as in other account
 * messages.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 自选基金同步状态栏固定文案与模板。
/// 静态固定文案收口到 getter,模板经 <c>FormatLocalUpdated*</c>/<c>FormatSuccessSynced*</c>/<c>FormatRemote*</c> 产出。
/// </summary>
public static class FavoriteSyncStatusCopyPresenter
{
    /// <summary>
    /// Each expression-bodied getter calls UiMessages.Get on every read and does not cache, so the
    /// status bar shows whatever that lookup returns at the moment of access.
    /// </summary>
    public static string NeedOpenDetailBeforeAdd => UiMessages.Get("FavoriteSyncStatusNeedOpenDetailBeforeAdd", "自选基金：请先打开一个基金详情后再加入默认自选");
    public static string NeedOpenDetailBeforeRemove => UiMessages.Get("FavoriteSyncStatusNeedOpenDetailBeforeRemove", "自选基金：请先打开一个基金详情后再移除默认自选");
    public static string MoneyNeedSelectBeforeRemove => UiMessages.Get("FavoriteSyncStatusMoneyNeedSelectBeforeRemove", "自选货币基金：请先选中一条记录后再移除");
    public static string NeedSelectBeforeRemove => UiMessages.Get("FavoriteSyncStatusNeedSelectBeforeRemove", "自选基金：请先选中一条记录后再移除");
    public static string MoneyCleared => UiMessages.Get("FavoriteSyncStatusMoneyCleared", "自选货币基金：已清空当前货币自选");
    public static string AllCleared => UiMessages.Get("FavoriteSyncStatusAllCleared", "自选基金：已清空全部默认自选");

    /// <summary>
    /// Add and Remove supply a verb for the action parameter below, which lands in slot {0} right
    /// after 已; with the inline template, Add, fund 000001 and name X give 自选基金：已加入 000001
    /// X（本地已更新，当前匿名访问） from FormatLocalUpdatedAnon.
    /// </summary>
    public static string Add => UiMessages.Get("FavoriteSyncStatusAdd", "加入");
    public static string Remove => UiMessages.Get("FavoriteSyncStatusRemove", "移除");

    public static string FormatLocalUpdatedAnon(string action, string fundCode, string fundName)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedAnon", "自选基金：已{0} {1} {2}（本地已更新，当前匿名访问）"),
            action, fundCode, fundName);
    /// <summary>
    /// The timeout, network and too-many variants fill extra slots {3} and {4} from
    /// AccountRemoteFailureCopyPresenter; a template returned for one of these keys must not
    /// reference an index past the supplied arguments, or string.Format throws FormatException.
    /// </summary>
    public static string FormatLocalUpdatedTimeout(string action, string fundCode, string fundName)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedTimeout", "自选基金：已{0} {1} {2}（本地已更新，远端同步超时，{3}）"),
            action, fundCode, fundName, AccountRemoteFailureCopyPresenter.TailCheckNetwork);
    public static string FormatLocalUpdatedNetwork(string action, string fundCode, string fundName)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedNetwork", "自选基金：已{0} {1} {2}（本地已更新，远端同步{3}，{4}）"),
            action, fundCode, fundName, AccountRemoteFailureCopyPresenter.ReasonNetwork, AccountRemoteFailureCopyPresenter.RecoveryNetwork);
    public static string FormatLocalUpdatedTooMany(string action, string fundCode, string fundName)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedTooMany", "自选基金：已{0} {1} {2}（本地已更新，远端同步{3}，{4}）"),
            action, fundCode, fundName, AccountRemoteFailureCopyPresenter.ReasonTooMany, AccountRemoteFailureCopyPresenter.RecoveryTooMany);
    /// <summary>
    /// traceSuffix goes into {5} with no separator before it, so an empty suffix puts the closing
    /// bracket straight after the recovery text and any spacing has to come with the suffix itself.
    /// </summary>
    public static string FormatLocalUpdatedServerError(string action, string fundCode, string fundName, string traceSuffix)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedServerError", "自选基金：已{0} {1} {2}（本地已更新，远端{3}，{4}{5}）"),
            action, fundCode, fundName, AccountRemoteFailureCopyPresenter.TailServerUnavailable, AccountRemoteFailureCopyPresenter.RecoveryUnknown, traceSuffix);
    /// <summary>
    /// reason and recoveryHint come from the caller and are inserted verbatim as {3} and {4}, with
    /// no fixed wording added.
    /// </summary>
    public static string FormatLocalUpdatedGeneric(string action, string fundCode, string fundName, string reason, string recoveryHint)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatLocalUpdatedGeneric", "自选基金：已{0} {1} {2}（本地已更新，{3}，{4}）"),
            action, fundCode, fundName, reason, recoveryHint);

    /// <summary>
    /// traceSuffix is inserted untrimmed here; the Deferred variant differs only by the trailing
    /// note that the snapshot pull-back is postponed.
    /// </summary>
    public static string FormatSuccessSyncedDeferred(string action, string fundCode, string fundName, string traceSuffix)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatSuccessSyncedDeferred", "自选基金：已{0} {1} {2}（远端已同步{3}，快照回拉延后）"),
            action, fundCode, fundName, traceSuffix);
    public static string FormatSuccessSynced(string action, string fundCode, string fundName, string traceSuffix)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteSyncFormatSuccessSynced", "自选基金：已{0} {1} {2}（远端已同步{3}）"),
            action, fundCode, fundName, traceSuffix);

    /// <summary>
    /// These one-slot forms show only the fund code, which is also not trimmed here.
    /// </summary>
    public static string FormatFavoriteRemoved(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FavoriteSyncFormatFavoriteRemoved", "自选基金：已移除 {0}"), fundCode);
    public static string FormatFavoriteAdded(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FavoriteSyncFormatFavoriteAdded", "自选基金：已加入 {0}"), fundCode);
    public static string FormatMoneyRemoved(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FavoriteSyncFormatMoneyRemoved", "自选货币基金：已移除 {0}"), fundCode);

    /// <summary>
    /// count is written as a plain integer, so 12 yields 自选基金：已同步远端 12 只.
    /// </summary>
    public static string FormatRemoteSynced(int count) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FavoriteSyncFormatRemoteSynced", "自选基金：已同步远端 {0} 只"), count);
    /// <summary>
    /// reason sits inside the full-width brackets unchanged; a null reason formats as an empty
    /// string and leaves the brackets empty.
    /// </summary>
    public static string FormatRemoteFetchFailed(string reason) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FavoriteSyncFormatRemoteFetchFailed", "自选基金：远端拉取失败（{0}）"), reason);
}
