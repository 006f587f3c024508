namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// The stored sentinel for a missing value in .bin records.
/// </summary>
public static class NavBinNull
{
    public const long Int64 = long.MinValue;

    public static long? ToNullableInt64(long raw) => raw == Int64 ? null : raw;
}
