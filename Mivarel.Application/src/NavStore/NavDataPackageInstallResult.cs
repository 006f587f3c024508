/*
 * Outcome of a package install: Success leaves ErrorMessage null, and Failed leaves ActiveVersion
 * null.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavDataPackageInstallResult(
    bool Succeeded,
    string PackageId,
    string ActiveVersion,
    string ErrorMessage)
{
    public static NavDataPackageInstallResult Success(string packageId, string activeVersion)
    {
        return new NavDataPackageInstallResult(true, packageId, activeVersion, null);
    }

    public static NavDataPackageInstallResult Failed(string packageId, string errorMessage)
    {
        return new NavDataPackageInstallResult(false, packageId, null, errorMessage);
    }
}
