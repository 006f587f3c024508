namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// File magics of the history .bin files (8 bytes each).
/// </summary>
public static class NavBinSchema
{
    public static ReadOnlySpan<byte> MagicNavHist => "MVNAVH01"u8;

    public static ReadOnlySpan<byte> MagicMoneyHist => "MVMNYH01"u8;
}
