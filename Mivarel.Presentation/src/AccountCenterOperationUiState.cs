/*
 * Holds the mutable account-center status that plans and status states are written into; the
 * initial texts and the texts Clear restores both come from the state presenter, so construction
 * and reset agree.
 */
namespace Mivarel.Presentation;

public sealed class AccountCenterOperationUiState
{
    public string HintText { get; set; } = AccountCenterOperationStatePresenter.BuildInitialHintText();

    public string OperationStatusText { get; set; } = AccountCenterOperationStatePresenter.BuildInitialOperationStatusText();

    /// <summary>
    /// Starts at the enum's default value, while Clear sets Neutral explicitly.
    /// </summary>
    public AccountOperationStatusTone OperationStatusTone { get; set; }

    public string OperationRetryHintText { get; set; } = string.Empty;

    public AccountCenterRetryKind RetryKind { get; set; }

    public bool IsOperationInProgress { get; set; }

    public bool HasRetryAction => RetryKind != AccountCenterRetryKind.None;

    /// <summary>
    /// Drops only the retry action, keeping hint, status, tone and progress flag, unlike Clear.
    /// </summary>
    public void ClearRetryKind()
    {
        RetryKind = AccountCenterRetryKind.None;
    }

    public void Clear()
    {
        HintText = AccountCenterOperationStatePresenter.BuildInitialHintText();
        OperationStatusText = AccountCenterOperationStatePresenter.BuildInitialOperationStatusText();
        OperationStatusTone = AccountOperationStatusTone.Neutral;
        OperationRetryHintText = string.Empty;
        RetryKind = AccountCenterRetryKind.None;
        IsOperationInProgress = false;
    }
}
