namespace Mivarel.Application.Market;

/// <summary>
/// Outcome of a single per-index-code BIN integrity check: consistent,
/// unknown (the check could not be performed), or broken and repairable.
/// </summary>
public sealed record IndexBinCodeIntegrityCheck(
    string Code,
    bool Ok,
    bool Repairable,
    long LocalBytes,
    long RemoteBytes,
    string? Reason)
{
    public static IndexBinCodeIntegrityCheck Consistent(string code, long localBytes, long remoteBytes)
        => new(code, true, false, localBytes, remoteBytes, null);

    /// <summary>
    /// Reported as Ok with RemoteBytes -1, so callers must check Reason or RemoteBytes to tell it
    /// apart from Consistent.
    /// </summary>
    public static IndexBinCodeIntegrityCheck Unknown(string code, long localBytes, string reason)
        => new(code, true, false, localBytes, -1, reason);

    /// <summary>
    /// Broken is the only outcome marked not Ok, and it is always repairable.
    /// </summary>
    public static IndexBinCodeIntegrityCheck Broken(string code, long localBytes, long remoteBytes, string reason)
        => new(code, false, true, localBytes, remoteBytes, reason);
}

/// <summary>
/// Outcome of a BIN repair attempt for a single code.
/// </summary>
public sealed record IndexBinCodeRepairResult(
    bool Succeeded,
    string Code,
    int Bytes,
    string? ErrorMessage)
{
    public static IndexBinCodeRepairResult Ok(string code, int bytes)
        => new(true, code, bytes, null);

    /// <summary>
    /// A failed repair always reports zero bytes.
    /// </summary>
    public static IndexBinCodeRepairResult Failed(string code, string message)
        => new(false, code, 0, message);
}
