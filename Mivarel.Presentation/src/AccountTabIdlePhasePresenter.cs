/*
 * Classifies a UI phase name as idle when it is null, empty or one of two placeholder names.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>账号页 UI 阶段留空或占位名：视为 idle（无主线程挂起归因）。</summary>
public static class AccountTabIdlePhasePresenter
{
    /// <summary>
    /// The comparison is ordinal, so "(IDLE)" and whitespace-only phases count as active.
    /// </summary>
    public static bool IsIdle(string? phase) =>
        string.IsNullOrEmpty(phase)
        || string.Equals(phase, "(idle)", StringComparison.Ordinal)
        || string.Equals(phase, "(none)", StringComparison.Ordinal);
}
