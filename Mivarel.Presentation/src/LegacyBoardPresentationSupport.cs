/*
 * Holds a filter option record and a helper that replaces an observable collection's contents with
 * a new sequence, keeping the source's order.
 */
using System.Collections.ObjectModel;
using Mivarel.Application;
using Mivarel.Domain;

namespace Mivarel.Presentation;

public sealed record LegacyBoardFilterOption(string Key, string Text, string? Hint = null);

public static class LegacyBoardFilterOptionCollectionUpdater
{
    public static void Reset(
        ObservableCollection<LegacyBoardFilterOption> target,
        IEnumerable<LegacyBoardFilterOption> source)
    {
        // Both arguments are checked before clearing, so a null source leaves the target
        // untouched.
        ArgumentNullException.ThrowIfNull(target);
        ArgumentNullException.ThrowIfNull(source);

        // Clear raises one reset notification, then each Add raises its own change notification.
        target.Clear();
        foreach (LegacyBoardFilterOption option in source)
        {
            target.Add(option);
        }
    }
}
