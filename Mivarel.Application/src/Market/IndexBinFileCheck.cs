/*
 * Three factories build per-code check results: a consistent one passes with no reason, an unknown
 * one passes with a reason, and a broken one fails and is marked repairable.
 */
namespace Mivarel.Application.Market;

/// <summary>
/// `indices.bin` 文件校验结果。
/// </summary>
public sealed record IndexBinFileCheck(string Code, bool Ok, bool Repairable, string Reason)
{
    public static IndexBinFileCheck Consistent(string code) => new(code, Ok: true, Repairable: false, Reason: null);
    /// <summary>
    /// Unknown still reports Ok, so among these factories only Broken sets Ok to false.
    /// </summary>
    public static IndexBinFileCheck Unknown(string code, string reason) => new(code, Ok: true, Repairable: false, Reason: reason);
    public static IndexBinFileCheck Broken(string code, string reason) => new(code, Ok: false, Repairable: true, Reason: reason);
}
