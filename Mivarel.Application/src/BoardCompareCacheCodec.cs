/*
 * Serializes a map from code strings to BoardCompareApplyPayload records into a versioned
 * little-endian binary blob and parses it back. Encode writes a header (magic bytes, format 2, the
 * trimmed active version), then a count, then one code-plus-payload record per non-blank code.
 * Every string is a UInt16 byte-length prefix followed by UTF-8 bytes. TryDecodeLoose walks the
 * same layout with the span-based Reader and accepts format 1 or 2, reporting failure through a
 * reason string rather than by throwing. TryDecode adds a case-insensitive check that the stored
 * version equals the expected one.
 */
using System.Buffers.Binary;
using System.Text;

namespace Mivarel.Application;

/// <summary>V2 二进制：含 prev 字符串列（兼容旧文件版本 1）。</summary>
public static class BoardCompareCacheCodec
{
    /// <summary>
    /// Encode always writes this version. Format 2 records carry three prev strings after the
    /// shared compare fields.
    /// </summary>
    public const int FormatVersion = 2;
    /// <summary>
    /// Records of this version hold only the shared compare fields, so decoding them leaves the
    /// three prev fields empty.
    /// </summary>
    public const int LegacyFormatVersion = 1;

    /// <summary>
    /// These four ASCII bytes open every blob, and TryDecodeLoose compares them byte for byte
    /// before reading anything else.
    /// </summary>
    private static readonly byte[] Magic = Encoding.ASCII.GetBytes("BCMP");

    public static byte[] Encode(string activeVersion, IReadOnlyDictionary<string, BoardCompareApplyPayload> byCode)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(activeVersion);
        ArgumentNullException.ThrowIfNull(byCode);

        using var ms = new MemoryStream();
        using var writer = new BinaryWriter(ms, Encoding.UTF8, leaveOpen: true);
        writer.Write(Magic);
        // BinaryWriter writes the int little-endian, which matches Reader.ReadInt32 on the decode
        // side.
        writer.Write(FormatVersion);
        WriteString(writer, activeVersion.Trim());

        // Blank codes are dropped and the rest trimmed before the count is written, so the count
        // prefix equals the number of records that follow. Keys that differ only in surrounding
        // whitespace or case are both written; on decode the later one overwrites the earlier in
        // the case-insensitive map.
        var entries = new List<KeyValuePair<string, BoardCompareApplyPayload>>(byCode.Count);
        foreach (var (code, payload) in byCode)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                continue;
            }

            entries.Add(new KeyValuePair<string, BoardCompareApplyPayload>(code.Trim(), payload));
        }

        writer.Write(entries.Count);
        foreach (var (code, payload) in entries)
        {
            WriteString(writer, code);
            WritePayload(writer, payload);
        }

        // Flush pushes the writer's buffered bytes into the stream before ToArray copies them.
        writer.Flush();
        return ms.ToArray();
    }

    /// <summary>
    /// The full structural decode runs first, so format and content failures keep their own reason.
    /// Only a structurally valid blob reaches the version check. A mismatch swaps in an empty map,
    /// so callers get no entries stored under another version.
    /// </summary>
    public static bool TryDecode(
        ReadOnlySpan<byte> data,
        string expectedActiveVersion,
        out Dictionary<string, BoardCompareApplyPayload> byCode,
        out string reason)
    {
        if (!TryDecodeLoose(data, out var stored, out byCode, out reason))
        {
            return false;
        }

        // Both sides compare ignoring case, and the expected value is trimmed because Encode
        // stored a trimmed version. A stored value and an expected value that differ only in
        // letter case and a trailing space still match.
        if (!string.Equals(stored, expectedActiveVersion.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            byCode = CreateEmptyMap();
            reason = "version-mismatch";
            return false;
        }

        return true;
    }

    /// <summary>不校验 activeVersion。</summary>
    public static bool TryDecodeLoose(
        ReadOnlySpan<byte> data,
        out string storedVersion,
        out Dictionary<string, BoardCompareApplyPayload> byCode,
        out string reason)
    {
        storedVersion = string.Empty;
        byCode = CreateEmptyMap();
        reason = string.Empty;

        // A record needs 4 magic bytes, a 4-byte format, a 2-byte version length and a 4-byte
        // count (14 bytes) before it. Anything under 16 bytes is rejected here without parsing.
        if (data.Length < 16)
        {
            reason = "too-short";
            return false;
        }

        // Any overrun inside Reader throws. The catch turns every exception into the decode-fail
        // reason and resets all outputs.
        try
        {
            var reader = new Reader(data);
            if (!reader.TryReadMagic(Magic))
            {
                reason = "bad-magic";
                return false;
            }

            var format = reader.ReadInt32();
            if (format != FormatVersion && format != LegacyFormatVersion)
            {
                reason = $"format={format}";
                return false;
            }

            storedVersion = reader.ReadString();
            var count = reader.ReadInt32();
            // Counts outside 0 to 500000 are refused before they size the dictionary, so a corrupt
            // count cannot drive a huge allocation.
            if (count is < 0 or > 500_000)
            {
                reason = "bad-count";
                return false;
            }

            var map = new Dictionary<string, BoardCompareApplyPayload>(count, StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < count; i++)
            {
                var code = reader.ReadString();
                // The header's format picks the record layout for every entry. The payload is read
                // even for a blank code, which keeps the reader aligned with the next record.
                var payload = format == FormatVersion ? ReadPayloadV2(ref reader) : ReadPayloadV1(ref reader);
                if (!string.IsNullOrWhiteSpace(code))
                {
                    // Indexer assignment means a repeated code, compared ignoring case, keeps the
                    // last payload instead of throwing.
                    map[code] = payload;
                }
            }

            // A blob with a zero count, or whose codes are all blank, parses but is still reported
            // as a failure with reason empty.
            if (map.Count == 0)
            {
                reason = "empty";
                return false;
            }

            byCode = map;
            return true;
        }
        catch (Exception)
        {
            reason = "decode-fail";
            storedVersion = string.Empty;
            byCode = CreateEmptyMap();
            return false;
        }
    }

    private static Dictionary<string, BoardCompareApplyPayload> CreateEmptyMap()
        => new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Produces a format 2 record: the shared compare block, then the three prev strings in the
    /// order ReadPayloadV2 reads them.
    /// </summary>
    private static void WritePayload(BinaryWriter writer, BoardCompareApplyPayload p)
    {
        WriteComparePayloadCore(writer, p);
        WriteString(writer, p.PrevDateText);
        WriteString(writer, p.PrevNavText);
        WriteString(writer, p.PrevAccNavText);
    }

    /// <summary>
    /// Writes thirty strings (rise, rank and all-rank for ten periods) and then a UInt16 flag word.
    /// This write order is the wire format and must stay identical to the read order in
    /// ReadComparePayloadCore. Moving or inserting a field shifts every later field.
    /// </summary>
    private static void WriteComparePayloadCore(BinaryWriter writer, BoardCompareApplyPayload p)
    {
        WriteString(writer, p.WeekRiseText);
        WriteString(writer, p.WeekRankText);
        WriteString(writer, p.WeekAllRankText);
        WriteString(writer, p.MonthRiseText);
        WriteString(writer, p.MonthRankText);
        WriteString(writer, p.MonthAllRankText);
        WriteString(writer, p.QuarterRiseText);
        WriteString(writer, p.QuarterRankText);
        WriteString(writer, p.QuarterAllRankText);
        WriteString(writer, p.HalfYearRiseText);
        WriteString(writer, p.HalfYearRankText);
        WriteString(writer, p.HalfYearAllRankText);
        WriteString(writer, p.YearRiseText);
        WriteString(writer, p.YearRankText);
        WriteString(writer, p.YearAllRankText);
        WriteString(writer, p.ThisYearRiseText);
        WriteString(writer, p.ThisYearRankText);
        WriteString(writer, p.ThisYearAllRankText);
        WriteString(writer, p.TwoYearRiseText);
        WriteString(writer, p.TwoYearRankText);
        WriteString(writer, p.TwoYearAllRankText);
        WriteString(writer, p.ThreeYearRiseText);
        WriteString(writer, p.ThreeYearRankText);
        WriteString(writer, p.ThreeYearAllRankText);
        WriteString(writer, p.FiveYearRiseText);
        WriteString(writer, p.FiveYearRankText);
        WriteString(writer, p.FiveYearAllRankText);
        WriteString(writer, p.SinceInceptionRiseText);
        WriteString(writer, p.SinceInceptionRankText);
        WriteString(writer, p.SinceInceptionAllRankText);

        // Packs the ten rise-up booleans into bits 0 to 9 of one UInt16, leaving bits 10 to 15
        // zero. For example, WeekRiseUp and YearRiseUp alone give 1 + 16 = 17.
        var flags = (ushort)0;
        if (p.WeekRiseUp) flags |= 1 << 0;
        if (p.MonthRiseUp) flags |= 1 << 1;
        if (p.QuarterRiseUp) flags |= 1 << 2;
        if (p.HalfYearRiseUp) flags |= 1 << 3;
        if (p.YearRiseUp) flags |= 1 << 4;
        if (p.ThisYearRiseUp) flags |= 1 << 5;
        if (p.TwoYearRiseUp) flags |= 1 << 6;
        if (p.ThreeYearRiseUp) flags |= 1 << 7;
        if (p.FiveYearRiseUp) flags |= 1 << 8;
        if (p.SinceInceptionRiseUp) flags |= 1 << 9;
        writer.Write(flags);
    }

    /// <summary>
    /// Format 1 records end after the flag word, so the prev fields are set to empty strings
    /// through a with-expression instead of being read.
    /// </summary>
    private static BoardCompareApplyPayload ReadPayloadV1(ref Reader reader)
    {
        var p = ReadComparePayloadCore(ref reader);
        return p with { PrevDateText = string.Empty, PrevNavText = string.Empty, PrevAccNavText = string.Empty };
    }

    private static BoardCompareApplyPayload ReadPayloadV2(ref Reader reader)
    {
        var p = ReadComparePayloadCore(ref reader);
        // C# evaluates initializer assignments left to right, so the three strings are read in the
        // order WritePayload wrote them.
        return p with { PrevDateText = reader.ReadString(), PrevNavText = reader.ReadString(), PrevAccNavText = reader.ReadString() };
    }

    /// <summary>
    /// Fields are read into locals in the fixed wire order before the record is built. The flag
    /// word comes last, and each bit maps back to the same period that set it on write.
    /// </summary>
    private static BoardCompareApplyPayload ReadComparePayloadCore(ref Reader reader)
    {
        var weekRise = reader.ReadString();
        var weekRank = reader.ReadString();
        var weekAllRank = reader.ReadString();
        var monthRise = reader.ReadString();
        var monthRank = reader.ReadString();
        var monthAllRank = reader.ReadString();
        var quarterRise = reader.ReadString();
        var quarterRank = reader.ReadString();
        var quarterAllRank = reader.ReadString();
        var halfYearRise = reader.ReadString();
        var halfYearRank = reader.ReadString();
        var halfYearAllRank = reader.ReadString();
        var yearRise = reader.ReadString();
        var yearRank = reader.ReadString();
        var yearAllRank = reader.ReadString();
        var thisYearRise = reader.ReadString();
        var thisYearRank = reader.ReadString();
        var thisYearAllRank = reader.ReadString();
        var twoYearRise = reader.ReadString();
        var twoYearRank = reader.ReadString();
        var twoYearAllRank = reader.ReadString();
        var threeYearRise = reader.ReadString();
        var threeYearRank = reader.ReadString();
        var threeYearAllRank = reader.ReadString();
        var fiveYearRise = reader.ReadString();
        var fiveYearRank = reader.ReadString();
        var fiveYearAllRank = reader.ReadString();
        var sinceRise = reader.ReadString();
        var sinceRank = reader.ReadString();
        var sinceAllRank = reader.ReadString();
        var flags = reader.ReadUInt16();

        return new BoardCompareApplyPayload
        {
            WeekRiseText = weekRise,
            WeekRankText = weekRank,
            WeekAllRankText = weekAllRank,
            MonthRiseText = monthRise,
            MonthRankText = monthRank,
            MonthAllRankText = monthAllRank,
            QuarterRiseText = quarterRise,
            QuarterRankText = quarterRank,
            QuarterAllRankText = quarterAllRank,
            HalfYearRiseText = halfYearRise,
            HalfYearRankText = halfYearRank,
            HalfYearAllRankText = halfYearAllRank,
            YearRiseText = yearRise,
            YearRankText = yearRank,
            YearAllRankText = yearAllRank,
            ThisYearRiseText = thisYearRise,
            ThisYearRankText = thisYearRank,
            ThisYearAllRankText = thisYearAllRank,
            TwoYearRiseText = twoYearRise,
            TwoYearRankText = twoYearRank,
            TwoYearAllRankText = twoYearAllRank,
            ThreeYearRiseText = threeYearRise,
            ThreeYearRankText = threeYearRank,
            ThreeYearAllRankText = threeYearAllRank,
            FiveYearRiseText = fiveYearRise,
            FiveYearRankText = fiveYearRank,
            FiveYearAllRankText = fiveYearAllRank,
            SinceInceptionRiseText = sinceRise,
            SinceInceptionRankText = sinceRank,
            SinceInceptionAllRankText = sinceAllRank,
            WeekRiseUp = (flags & (1 << 0)) != 0,
            MonthRiseUp = (flags & (1 << 1)) != 0,
            QuarterRiseUp = (flags & (1 << 2)) != 0,
            HalfYearRiseUp = (flags & (1 << 3)) != 0,
            YearRiseUp = (flags & (1 << 4)) != 0,
            ThisYearRiseUp = (flags & (1 << 5)) != 0,
            TwoYearRiseUp = (flags & (1 << 6)) != 0,
            ThreeYearRiseUp = (flags & (1 << 7)) != 0,
            FiveYearRiseUp = (flags & (1 << 8)) != 0,
            SinceInceptionRiseUp = (flags & (1 << 9)) != 0
        };
    }

    /// <summary>
    /// Null is written as empty, so a null field reads back as an empty string. Text over 65535
    /// UTF-8 bytes is cut to 65535 bytes so its length fits the UInt16 prefix; a 70000-byte string
    /// is stored as its first 65535 bytes.
    /// </summary>
    private static void WriteString(BinaryWriter writer, string? value)
    {
        var text = value ?? string.Empty;
        var bytes = Encoding.UTF8.GetBytes(text);
        if (bytes.Length > ushort.MaxValue)
        {
            bytes = bytes.AsSpan(0, ushort.MaxValue).ToArray();
        }

        writer.Write((ushort)bytes.Length);
        writer.Write(bytes);
    }

    /// <summary>
    /// Cursor over the input span. The payload readers take it by ref, so they advance the caller's
    /// _pos instead of a copy that would leave the caller re-reading the same bytes.
    /// </summary>
    private ref struct Reader
    {
        private readonly ReadOnlySpan<byte> _data;
        private int _pos;

        public Reader(ReadOnlySpan<byte> data)
        {
            _data = data;
            _pos = 0;
        }

        /// <summary>
        /// The position advances past the magic bytes even when they differ. The caller stops on
        /// false, so the moved position is never used.
        /// </summary>
        public bool TryReadMagic(byte[] expected)
        {
            if (_pos + expected.Length > _data.Length)
            {
                return false;
            }

            var slice = _data.Slice(_pos, expected.Length);
            _pos += expected.Length;
            return slice.SequenceEqual(expected);
        }

        /// <summary>
        /// Both fixed-width reads are little-endian, matching what BinaryWriter produced.
        /// </summary>
        public int ReadInt32() => BinaryPrimitives.ReadInt32LittleEndian(Take(4));

        public ushort ReadUInt16() => BinaryPrimitives.ReadUInt16LittleEndian(Take(2));

        public string ReadString()
        {
            var length = ReadUInt16();
            // A zero length returns without calling Take, so an empty string at the very end of
            // the data still decodes.
            if (length == 0)
            {
                return string.Empty;
            }

            var span = Take(length);
            return Encoding.UTF8.GetString(span);
        }

        /// <summary>
        /// Every read goes through here. Asking for more bytes than remain throws
        /// ArgumentOutOfRangeException, which TryDecodeLoose reports as decode-fail.
        /// </summary>
        private ReadOnlySpan<byte> Take(int count)
        {
            if (_pos + count > _data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }

            var slice = _data.Slice(_pos, count);
            _pos += count;
            return slice;
        }
    }
}
