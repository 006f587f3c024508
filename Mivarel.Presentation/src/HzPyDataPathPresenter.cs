using System;
using System.Collections.Generic;
using System.IO;

namespace Mivarel.Presentation;

/// <summary>
/// Resolves candidate physical paths for <c>hzpy.dat</c> relative to the application base directory.
/// </summary>
public static class HzPyDataPathPresenter
{
    /// <summary>
    /// Returns probe paths in priority order: <c>Assets\hzpy.dat</c> first, then flat <c>hzpy.dat</c>.
    /// </summary>
    /// <param name="baseDirectory">The application <see cref="AppContext.BaseDirectory"/>.</param>
    public static IReadOnlyList<string> BuildCandidates(string baseDirectory)
    {
        // A blank base directory leaves the candidates relative to the current working directory.
        var root = string.IsNullOrWhiteSpace(baseDirectory)
            ? string.Empty
            : baseDirectory;

        // Order is the probe priority; Resolve falls back to the first entry.
        return new[]
        {
            Path.Combine(root, "Assets", "hzpy.dat"),
            Path.Combine(root, "hzpy.dat")
        };
    }

    /// <summary>
    /// Returns the first existing path using <paramref name="exists"/>, or the highest-priority candidate when none exist.
    /// </summary>
    public static string Resolve(string baseDirectory, Func<string, bool> exists)
    {
        ArgumentNullException.ThrowIfNull(exists);

        var candidates = BuildCandidates(baseDirectory);
        foreach (var candidate in candidates)
        {
            if (exists(candidate))
            {
                return candidate;
            }
        }

        // When no candidate exists the Assets path is returned anyway, so callers must handle a
        // missing file.
        return candidates[0];
    }
}
