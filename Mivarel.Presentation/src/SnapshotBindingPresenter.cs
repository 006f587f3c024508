/*
 * Tells a view it may skip rebinding only when the snapshot is the same reference, the failure
 * flag is unchanged, and the keys match ordinally with null treated as empty.
 */
using System;

namespace Mivarel.Presentation;

public static class SnapshotBindingPresenter
{
    public static bool ShouldSkipBind(
        object? lastSnapshot,
        bool lastLoadFailed,
        string? lastKey,
        object? snapshot,
        bool loadFailed,
        string? key)
    {
        if (!ReferenceEquals(lastSnapshot, snapshot))
            return false;
        if (lastLoadFailed != loadFailed)
            return false;
        if (!string.Equals(lastKey ?? string.Empty, key ?? string.Empty, StringComparison.Ordinal))
            return false;

        return true;
    }
}
