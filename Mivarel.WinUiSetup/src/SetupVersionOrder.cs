/*
 * Orders version strings made of three or four dot-separated numbers, using System.Version for the
 * numeric comparison. Compare ranks any valid version above an invalid one and falls back to
 * case-insensitive text order when both are invalid. The two Select methods skip invalid entries,
 * keep the first of several equal highest versions, and return null when nothing qualifies.
 */
using System.Text.RegularExpressions;

namespace Mivarel.WinUiSetup;

/// <summary>Selects the newest strict SemVer payload.</summary>
public static class SetupVersionOrder
{
    private static readonly Regex StrictSemVer =
        new(@"^\d+\.\d+\.\d+(\.\d+)?$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static bool IsStrictSemVerName(string? name)
    {
        if (string.IsNullOrWhiteSpace(name))
            return false;
        return StrictSemVer.IsMatch(name.Trim());
    }

    public static bool TryParse(string? text, out Version version)
    {
        // On failure the out value is 0.0.0, so a caller that reads it anyway gets a defined
        // version.
        version = new Version(0, 0, 0);
        if (!IsStrictSemVerName(text))
            return false;
        // Parsing can still fail after the pattern matches, for example when one component exceeds
        // the int range.
        return Version.TryParse(text!.Trim(), out version!);
    }

    public static int Compare(string? left, string? right)
    {
        var leftOk = TryParse(left, out var leftVer);
        var rightOk = TryParse(right, out var rightVer);
        if (!leftOk && !rightOk)
            return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
        if (!leftOk)
            return -1;
        if (!rightOk)
            return 1;
        // Version treats a missing fourth part as lower, so 1.2.3 sorts before 1.2.3.0.
        return leftVer.CompareTo(rightVer);
    }

    public static string? SelectLatestName(IEnumerable<string> names)
    {
        string? best = null;
        Version? bestVersion = null;
        foreach (var name in names)
        {
            if (!TryParse(name, out var ver))
                continue;
            // The strict greater-than keeps the earliest of equal versions, so with 1.0.0 and
            // 1.0.0 the first name wins.
            if (bestVersion is null || ver > bestVersion)
            {
                bestVersion = ver;
                best = name.Trim();
            }
        }

        return best;
    }

    public static string? SelectLatestFullZipPath(IEnumerable<string> zipPaths)
    {
        string? best = null;
        Version? bestVersion = null;
        foreach (var path in zipPaths)
        {
            // The version is taken from the zip file name, and paths whose name yields no strict
            // version are skipped.
            var ver = ProgramPackageExtractor.InferVersionFromZipFileName(path);
            if (!TryParse(ver, out var parsed))
                continue;
            if (bestVersion is null || parsed > bestVersion)
            {
                bestVersion = parsed;
                best = path;
            }
        }

        return best;
    }
}
