/*
 * Decides a panel's visual state from load flags by fixed priority: unauthenticated, failure,
 * content, loading, empty, then loading as the default. Caller-supplied texts are passed through
 * only for the phase they belong to.
 */
namespace Mivarel.Presentation;

public static class PanelVisualStatePresenter
{
    public static PanelVisualState Resolve(
        bool isAuthenticated,
        bool hasContent,
        bool isLoading,
        bool loadFailed,
        bool isExplicitRefresh,
        bool isEmptyAfterLoad,
        string? failedMessage = null,
        string? retryActionText = null,
        string? unauthenticatedMessage = null,
        string? emptyMessage = null)
    {
        if (!isAuthenticated)
        {
            return new PanelVisualState(
                PanelVisualPhase.Unauthenticated,
                Message: unauthenticatedMessage,
                ActionText: null,
                ShowSkeleton: false);
        }

        // A failure replaces existing content only on an explicit refresh; e.g. loadFailed with
        // hasContent true and isExplicitRefresh false falls through and keeps showing Content.
        if (loadFailed && (!hasContent || isExplicitRefresh))
        {
            return new PanelVisualState(
                PanelVisualPhase.Failed,
                Message: failedMessage,
                ActionText: retryActionText,
                ShowSkeleton: false);
        }

        if (hasContent)
        {
            return new PanelVisualState(
                PanelVisualPhase.Content,
                Message: null,
                ActionText: null,
                ShowSkeleton: false);
        }

        // Checked before isEmptyAfterLoad, so a panel still loading shows the skeleton even if the
        // empty flag is set.
        if (isLoading)
        {
            return new PanelVisualState(
                PanelVisualPhase.Loading,
                Message: null,
                ActionText: null,
                ShowSkeleton: true);
        }

        if (isEmptyAfterLoad)
        {
            return new PanelVisualState(
                PanelVisualPhase.Empty,
                Message: emptyMessage,
                ActionText: null,
                ShowSkeleton: false);
        }

        // No flag decided the phase, so a skeleton is shown rather than an empty message.
        return new PanelVisualState(
            PanelVisualPhase.Loading,
            Message: null,
            ActionText: null,
            ShowSkeleton: true);
    }
}
