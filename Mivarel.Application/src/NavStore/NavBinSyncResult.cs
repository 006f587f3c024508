/*
 * Reports the outcome of a sync through three factories, so callers read the flags instead of
 * setting them by hand.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavBinSyncResult(
    bool Succeeded,
    bool AlreadyUpToDate,
    string? ActiveVersion,
    string? PackageKind,
    string? ErrorMessage)
{
    /// <summary>
    /// Being up to date counts as success, and no package kind is set.
    /// </summary>
    public static NavBinSyncResult UpToDate(string activeVersion) => new(true, true, activeVersion, null, null);

    public static NavBinSyncResult Installed(string activeVersion, string packageKind) => new(true, false, activeVersion, packageKind, null);

    /// <summary>
    /// A failure carries only its message, so the version and kind stay null.
    /// </summary>
    public static NavBinSyncResult Failed(string errorMessage) => new(false, false, null, null, errorMessage);
}
