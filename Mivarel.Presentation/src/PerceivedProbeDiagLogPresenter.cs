/*
 * Formats perceived-speed probe results as single-line key=value log strings. Numbers go through
 * invariant formatting, so they read the same in any locale. BuildContentFrameLog prints its
 * visual state through FormatVisualState, and every other snapshot field is printed as it is.
 */
namespace Mivarel.Presentation;

public static class PerceivedProbeDiagLogPresenter
{
    public static string BuildFirstFrameLog(string kind, long firstFrameMs, long clickToFrameMs, string paintedFrom) =>
        System.FormattableString.Invariant(
            $"kind={kind} firstFrameMs={firstFrameMs} clickToFrameMs={clickToFrameMs} paintedFrom={paintedFrom}");

    public static string BuildContentFrameLog(ContentFrameProbeSnapshot snapshot) =>
        System.FormattableString.Invariant(
            $"surface={snapshot.Surface} tabKey={snapshot.TabKey} cache={snapshot.Cache} visualState={FormatVisualState(snapshot.VisualState)} rowsApplied={snapshot.RowsApplied} realizedContainers={snapshot.RealizedContainers} generation={snapshot.Generation} clickToFrameMs={snapshot.ClickToFrameMs} backgroundCollision={snapshot.BackgroundCollision} passed={snapshot.Passed} failReason={snapshot.FailReason}");

    /// <summary>
    /// Values outside the named members, such as an integer cast to the enum, fall back to "blank",
    /// so they log the same as Blank.
    /// </summary>
    public static string FormatVisualState(ContentFrameVisualState state) => state switch
    {
        ContentFrameVisualState.Blank => "blank",
        ContentFrameVisualState.Skeleton => "skeleton",
        ContentFrameVisualState.Content => "content",
        ContentFrameVisualState.Empty => "empty",
        ContentFrameVisualState.Failed => "failed",
        ContentFrameVisualState.Unauthenticated => "unauthenticated",
        ContentFrameVisualState.Hidden => "hidden",
        _ => "blank",
    };
}
