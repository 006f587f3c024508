/*
 * Outcome of repairing one code: success reports a byte count, while failure carries a message and
 * zero bytes.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavBinHistCodeRepairResult(
    bool Succeeded,
    string Code,
    int Bytes,
    string? ErrorMessage)
{
    public static NavBinHistCodeRepairResult Ok(string code, int bytes) =>
        new(true, code, bytes, null);

    public static NavBinHistCodeRepairResult Failed(string code, string message) =>
        new(false, code, 0, message);
}
