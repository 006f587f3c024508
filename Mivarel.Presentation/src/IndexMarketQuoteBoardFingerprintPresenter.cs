/*
 * Builds a 64-bit FNV-1a fingerprint of a quote board snapshot, so two row lists can be compared
 * by one hex string. Build walks the rows in order and feeds each field through the Mix helpers,
 * which XOR a value into the hash and then multiply by the prime. Absent values are written as
 * fixed marker bytes, and a ';' closes each row. Because of this, row order, field values and
 * field presence all affect the result.
 */
namespace Mivarel.Presentation;

/// <summary>FNV-1a 行情快照指纹。</summary>
public static class IndexMarketQuoteBoardFingerprintPresenter
{
    public const ulong FnvOffset = 14695981039346656037UL;
    public const ulong FnvPrime = 1099511628211UL;

    public static string Build(IReadOnlyList<IndexMarketQuoteRow> rows)
    {
        ArgumentNullException.ThrowIfNull(rows);

        var hash = FnvOffset;
        for (var i = 0; i < rows.Count; i++)
        {
            var r = rows[i];
            MixString(ref hash, r.Code, FnvPrime);
            // A non-positive sequence number is hashed as the single byte 0 instead of its eight
            // bytes, matching SeqText, which hides it.
            if (r.Seq > 0)
                MixLong(ref hash, r.Seq, FnvPrime);
            else
                MixByte(ref hash, 0, FnvPrime);
            MixString(ref hash, r.TradeDate, FnvPrime);
            MixPrice(ref hash, r.Last, FnvPrime);
            MixPrice(ref hash, r.PrevClose, FnvPrime);
            MixPrice(ref hash, r.Open, FnvPrime);
            MixPrice(ref hash, r.High, FnvPrime);
            MixPrice(ref hash, r.Low, FnvPrime);
            // The change figures only enter when both prices are positive, the same condition
            // under which ChangeText shows numbers; otherwise marker byte 1 is mixed.
            if (r.PrevClose > 0 && r.Last > 0)
            {
                MixDouble(ref hash, r.Change, FnvPrime);
                MixDouble(ref hash, r.ChangePercent, FnvPrime);
            }
            else
            {
                MixByte(ref hash, 1, FnvPrime);
            }

            hash ^= r.IsSelected ? (byte)1 : (byte)0;
            hash *= FnvPrime;

            // A missing fund count uses marker 254, so a null count differs from a count of 0.
            if (r.RelatedFundCount is { } rf)
                MixLong(ref hash, rf, FnvPrime);
            else
                MixByte(ref hash, 254, FnvPrime);

            MixString(ref hash, r.AiReadoutRawText, FnvPrime);

            hash ^= (byte)';';
            hash *= FnvPrime;
        }

        // "x16" pads to 16 lowercase hex digits, so the result always has the same length.
        return hash.ToString("x16", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void MixString(ref ulong hash, string? value, ulong prime)
    {
        if (string.IsNullOrEmpty(value))
        {
            // Null and empty strings both mix the same 0xff marker, so they hash identically.
            hash ^= (byte)0xff;
            hash *= prime;
            return;
        }

        foreach (var ch in value.AsSpan())
        {
            // Both bytes of each UTF-16 code unit enter in a single XOR step.
            hash ^= ch;
            hash *= prime;
        }
    }

    public static void MixDouble(ref ulong hash, double value, ulong prime)
    {
        var bits = BitConverter.DoubleToInt64Bits(value);
        MixLong(ref hash, bits, prime);
    }

    public static void MixLong(ref ulong hash, long value, ulong prime)
    {
        var v = unchecked((ulong)value);
        // Feeds the eight bytes lowest first, e.g. 1 mixes 0x01 followed by seven zero bytes.
        for (var i = 0; i < 8; i++)
        {
            hash ^= (byte)(v & 0xff);
            hash *= prime;
            v >>= 8;
        }
    }

    public static void MixByte(ref ulong hash, byte value, ulong prime)
    {
        hash ^= value;
        hash *= prime;
    }

    public static void MixPrice(ref ulong hash, double value, ulong prime)
    {
        // Zero and negative prices all hash as byte 0, so every missing price looks alike.
        if (value > 0)
            MixDouble(ref hash, value, prime);
        else
            MixByte(ref hash, 0, prime);
    }
}
