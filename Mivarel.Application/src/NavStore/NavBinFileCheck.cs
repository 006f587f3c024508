/*
 * Outcome of checking one file, named by relative path; three factories set the Ok and Repairable
 * flags together.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavBinFileCheck(
    string RelativePath,
    bool Ok,
    bool Repairable,
    string? Reason)
{
    public static NavBinFileCheck Consistent(string relativePath) => new(relativePath, true, false, null);

    /// <summary>
    /// Unknown still counts as Ok and not repairable but keeps a reason, so only Broken asks for
    /// repair.
    /// </summary>
    public static NavBinFileCheck Unknown(string relativePath, string reason) =>
        new(relativePath, true, false, reason);

    public static NavBinFileCheck Broken(string relativePath, string reason) =>
        new(relativePath, false, true, reason);
}
