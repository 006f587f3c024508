/*
 * Reports the outcome of an import. Success sets ActiveVersion and Failed leaves it null, so
 * callers should check Succeeded before reading the version.
 */
namespace Mivarel.Application.NavStore;

/// <summary>原子导入结果。</summary>
public sealed record NavPackageImportResult(bool Succeeded, string? ActiveVersion, string Message)
{
    public static NavPackageImportResult Success(string activeVersion, string message) => new(true, activeVersion, message);
    public static NavPackageImportResult Failed(string message) => new(false, null, message);
}
