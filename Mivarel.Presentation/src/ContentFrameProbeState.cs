/*
 * Grades what a content surface shows after a tab click and packs the verdict into a snapshot.
 * CaptureFromPaintedFrom turns a painted-from tag into boolean facts and hands them to Capture.
 * Capture reduces those facts to one visual state through ResolveVisualState, flags the
 * skeleton-plus-content conflict from the raw flags, and grades the result with EvaluatePass.
 * FromPanelPhase is a separate mapping from a panel phase to the same states. Every method is
 * static and pure, and no state is shared between calls.
 */
using System;
using System.Linq;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Passed and FailReason always agree: a passing snapshot carries an empty FailReason, and a
/// failing one carries one of the three reason tokens from EvaluatePass.
/// </summary>
public readonly record struct ContentFrameProbeSnapshot(
    string Surface,
    string TabKey,
    string Cache,
    ContentFrameVisualState VisualState,
    int RowsApplied,
    int RealizedContainers,
    long Generation,
    long ClickToFrameMs,
    bool BackgroundCollision,
    bool Passed,
    string FailReason);

/// <summary>
/// Pure L3 probe for tab-click content-frame evidence.
/// </summary>
public static class ContentFrameProbeState
{
    /// <summary>
    /// The checks run in a fixed order: hidden, unauthenticated, failed, skeleton, content, empty,
    /// then blank. For example, a visible surface with both isFailed and hasContent set resolves to
    /// Failed.
    /// </summary>
    public static ContentFrameVisualState ResolveVisualState(
        bool surfaceVisible,
        bool showSkeleton,
        bool hasContent,
        bool isEmpty,
        bool isFailed,
        bool isUnauthenticated)
    {
        // An invisible surface is Hidden whatever the other flags say.
        if (!surfaceVisible)
        {
            return ContentFrameVisualState.Hidden;
        }

        if (isUnauthenticated)
        {
            return ContentFrameVisualState.Unauthenticated;
        }

        if (isFailed)
        {
            return ContentFrameVisualState.Failed;
        }

        // Skeleton is checked before content, so a surface reporting both resolves to Skeleton and
        // the conflict is lost here; Capture detects it separately.
        if (showSkeleton)
        {
            return ContentFrameVisualState.Skeleton;
        }

        if (hasContent)
        {
            return ContentFrameVisualState.Content;
        }

        if (isEmpty)
        {
            return ContentFrameVisualState.Empty;
        }

        // Reached when the surface is visible but no flag is set, and EvaluatePass fails this
        // case.
        return ContentFrameVisualState.Blank;
    }

    public static ContentFrameVisualState FromPanelPhase(PanelVisualPhase phase, bool surfaceVisible)
    {
        if (!surfaceVisible)
        {
            return ContentFrameVisualState.Hidden;
        }

        // Any phase not listed here becomes Blank, which EvaluatePass grades as a failure.
        return phase switch
        {
            PanelVisualPhase.Content => ContentFrameVisualState.Content,
            PanelVisualPhase.Loading => ContentFrameVisualState.Skeleton,
            PanelVisualPhase.Empty => ContentFrameVisualState.Empty,
            PanelVisualPhase.Failed => ContentFrameVisualState.Failed,
            PanelVisualPhase.Unauthenticated => ContentFrameVisualState.Unauthenticated,
            _ => ContentFrameVisualState.Blank,
        };
    }

    /// <summary>
    /// Tab-boundary pass graded from captured facts: a blank or hidden surface fails,
    /// and skeleton and content may not both be reported for the same surface.
    /// </summary>
    public static bool EvaluatePass(
        ContentFrameVisualState visualState,
        bool skeletonAndContentBothReported,
        out string failReason)
    {
        // Blank is checked before Hidden. Failed, Unauthenticated, Empty, Skeleton and Content all
        // pass unless the conflict flag is set.
        if (visualState == ContentFrameVisualState.Blank)
        {
            failReason = "visualState=blank";
            return false;
        }

        if (visualState == ContentFrameVisualState.Hidden)
        {
            failReason = "surface-hidden";
            return false;
        }

        // Only reached for a visible, non-blank state, so a hidden surface reports
        // "surface-hidden" even if the conflict also holds.
        if (skeletonAndContentBothReported)
        {
            failReason = "skeleton+content";
            return false;
        }

        failReason = string.Empty;
        return true;
    }

    public static ContentFrameProbeSnapshot Capture(
        string surface,
        string tabKey,
        string cache,
        bool surfaceVisible,
        bool showSkeleton,
        bool hasContent,
        bool isEmpty,
        bool isFailed,
        bool isUnauthenticated,
        int rowsApplied,
        int realizedContainers,
        long generation,
        long clickToFrameMs,
        bool backgroundCollision)
    {
        var visualState = ResolveVisualState(
            surfaceVisible,
            showSkeleton,
            hasContent,
            isEmpty,
            isFailed,
            isUnauthenticated);
        // Taken from the raw flags because ResolveVisualState returns Skeleton for this
        // combination and hides the conflict.
        var skeletonAndContentBothReported = showSkeleton && hasContent;
        var passed = EvaluatePass(visualState, skeletonAndContentBothReported, out var failReason);

        // Null surface, tab key or cache strings are stored as empty strings, so snapshot strings
        // are never null.
        return new ContentFrameProbeSnapshot(
            Surface: surface ?? string.Empty,
            TabKey: tabKey ?? string.Empty,
            Cache: cache ?? string.Empty,
            VisualState: visualState,
            RowsApplied: rowsApplied,
            RealizedContainers: realizedContainers,
            Generation: generation,
            ClickToFrameMs: clickToFrameMs,
            BackgroundCollision: backgroundCollision,
            Passed: passed,
            FailReason: failReason);
    }

    /// <summary>
    /// Maps a <c>paintedFrom</c> tag (and alias strings) onto L3 visual facts.
    /// </summary>
    public static ContentFrameProbeSnapshot CaptureFromPaintedFrom(
        string surface,
        string tabKey,
        string? paintedFrom,
        bool surfaceVisible,
        int rowsApplied,
        int realizedContainers,
        long generation,
        long clickToFrameMs,
        bool backgroundCollision)
    {
        // A null tag is treated as empty. The untrimmed text is kept and passed on as Cache, while
        // matching uses the trimmed lower-case form.
        var source = paintedFrom ?? string.Empty;
        var normalized = source.Trim().ToLowerInvariant();
        // The tag sets are disjoint, so at most one flag is set and this path never reports
        // skeleton and content together. For example, " Warm " becomes "warm", sets hasContent and
        // resolves to Content when visible. An unknown tag sets nothing and fails with
        // "visualState=blank".
        var isSkeleton = normalized is "list" or "network" or "loading" or "cold" or "network-no-legacy" or "await-prewarm-shell";
        var isHasContent = normalized is "memory" or "cache" or "fresh" or "warm" or "click-warm";
        var isEmpty = normalized == "empty";
        var isFailed = normalized is "failed" or "error";
        var isUnauthenticated = normalized is "unauth" or "unauthenticated";

        return Capture(
            surface: surface,
            tabKey: tabKey,
            cache: source,
            surfaceVisible: surfaceVisible,
            showSkeleton: isSkeleton,
            hasContent: isHasContent,
            isEmpty: isEmpty,
            isFailed: isFailed,
            isUnauthenticated: isUnauthenticated,
            rowsApplied: rowsApplied,
            realizedContainers: realizedContainers,
            generation: generation,
            clickToFrameMs: clickToFrameMs,
            backgroundCollision: backgroundCollision);
    }
}
