using System.Text;

namespace Mivarel.Application.NavStore;

/// <summary>
/// .NET <see cref="INavShardRouter"/>: FNV-1a 32-bit over UTF-8 code bytes, modulo ShardCount.
/// Optimised for short keys (ASCII fast path, stack UTF-8 buffer).
/// Non-ASCII fund codes take the UTF-8 fold path.
/// </summary>
public sealed class Fnv1aNavShardRouter : INavShardRouter
{
    public Fnv1aNavShardRouter(int shardCount)
    {
        if (shardCount <= 0)
            throw new ArgumentOutOfRangeException(nameof(shardCount));
        ShardCount = shardCount;
    }

    public int ShardCount { get; }

    public int GetShard(string fundCode)
    {
        // Null, empty and whitespace-only codes throw; surrounding whitespace is trimmed so " 0050
        // " and "0050" land on the same shard.
        ArgumentException.ThrowIfNullOrWhiteSpace(fundCode);
        var trimmed = fundCode.AsSpan().Trim();
        // FNV-1a 32-bit offset basis; 16777619 below is the FNV prime, and the multiply wraps
        // modulo 2^32 in unchecked uint arithmetic.
        uint hash = 2166136261u;

        bool allAscii = true;
        for (int i = 0; i < trimmed.Length; i++)
        {
            if (trimmed[i] > 127)
            {
                allAscii = false;
                break;
            }
        }

        if (allAscii)
        {
            for (int i = 0; i < trimmed.Length; i++)
            {
                // For ASCII, each char equals its single UTF-8 byte, so this gives the same hash
                // as the UTF-8 path without encoding.
                hash ^= (byte)trimmed[i];
                hash *= 16777619u;
            }
        }
        else
        {
            HashUtf8(trimmed, ref hash);
        }

        // Unsigned modulo keeps the shard in 0..ShardCount-1; changing ShardCount moves most codes
        // to other shards.
        return (int)(hash % (uint)ShardCount);
    }

    private static void HashUtf8(ReadOnlySpan<char> trimmed, ref uint hash)
    {
        // Short codes fit a 64-byte stack buffer, which avoids allocation.
        if (Encoding.UTF8.GetMaxByteCount(trimmed.Length) <= 64)
        {
            // GetMaxByteCount is checked first, so the 64-byte stack buffer always fits and
            // TryGetBytes fails only on unexpected input.
            Span<byte> buffer = stackalloc byte[64];
            if (Encoding.UTF8.TryGetBytes(trimmed, buffer, out int bytesWritten))
            {
                for (int i = 0; i < bytesWritten; i++)
                {
                    hash ^= buffer[i];
                    hash *= 16777619u;
                }
                return;
            }
        }

        // Longer codes fall back to a heap array sized to the exact UTF-8 length, and the bytes
        // hashed are the same as on the stack path.
        var bytes = new byte[Encoding.UTF8.GetByteCount(trimmed)];
        int written = Encoding.UTF8.GetBytes(trimmed, bytes);
        for (int i = 0; i < written; i++)
        {
            hash ^= bytes[i];
            hash *= 16777619u;
        }
    }
}
