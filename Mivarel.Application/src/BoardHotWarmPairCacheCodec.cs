/*
 * Serializes a BoardHotWarmPair, which holds two board surfaces, into a versioned little-endian
 * binary snapshot and rebuilds it. Encode writes magic bytes, format 1 and the trimmed active
 * version, then the latest surface, then the money surface. Each surface is written as source and
 * availability bytes, header and hint strings, an Int32 row count and then its rows field by
 * field. TryDecode reads the same sequence through a span-based Reader. It rejects short input,
 * wrong magic, another format or a different active version (compared ignoring case) with a reason
 * string, and turns any exception during parsing into decode-fail.
 */
using System.Buffers.Binary;
using System.Text;
using Mivarel.Application.NavStore;

namespace Mivarel.Application;

/// <summary>HOT/WARM 双表二进制快照编解码（写二进制，读回 <see cref="BoardHotWarmPair"/>）。</summary>
public static class BoardHotWarmPairCacheCodec
{
    /// <summary>
    /// Only this exact format is accepted on decode. There is no fallback to another layout.
    /// </summary>
    public const int FormatVersion = 1;
    /// <summary>
    /// These differ from the compare codec's magic bytes, so a blob of one kind fails the other
    /// codec's magic check.
    /// </summary>
    private static readonly byte[] Magic = Encoding.ASCII.GetBytes("WBP1");

    public static byte[] Encode(string activeVersion, BoardHotWarmPair pair)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(activeVersion);
        ArgumentNullException.ThrowIfNull(pair);

        using var ms = new MemoryStream();
        using var writer = new BinaryWriter(ms, Encoding.UTF8, leaveOpen: true);
        writer.Write(Magic);
        writer.Write(FormatVersion);
        WriteString(writer, activeVersion.Trim());
        // LatestSurface is written before MoneySurface, and TryDecode reads them back in that
        // order to build the pair.
        WriteSurface(writer, pair.LatestSurface);
        WriteSurface(writer, pair.MoneySurface);
        writer.Flush();
        return ms.ToArray();
    }

    public static bool TryDecode(
        ReadOnlySpan<byte> data,
        string expectedActiveVersion,
        out BoardHotWarmPair? pair,
        out string reason)
    {
        pair = null;
        reason = string.Empty;
        // The header alone is 4 + 4 + 2 bytes, and each surface adds at least 10 more (two bytes,
        // two length prefixes and a count). Inputs under 16 bytes are rejected before parsing.
        if (data.Length < 16)
        {
            reason = "too-short";
            return false;
        }

        try
        {
            var reader = new Reader(data);
            if (!reader.TryReadMagic(Magic))
            {
                reason = "bad-magic";
                return false;
            }

            var format = reader.ReadInt32();
            if (format != FormatVersion)
            {
                reason = $"format={format}";
                return false;
            }

            var storedVersion = reader.ReadString();
            // The version is checked mid-parse, so a mismatch returns before any row is read and
            // pair stays null.
            if (!string.Equals(storedVersion, expectedActiveVersion.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                reason = "version-mismatch";
                return false;
            }

            var latestSurface = ReadSurface(ref reader);
            var moneySurface = ReadSurface(ref reader);
            pair = new BoardHotWarmPair(latestSurface, moneySurface);
            return true;
        }
        catch (Exception)
        {
            reason = "decode-fail";
            pair = null;
            return false;
        }
    }

    private static void WriteSurface(BinaryWriter writer, BoardHotWarmSurface surface)
    {
        // Source and availability are stored as single bytes by casting the enum values.
        writer.Write((byte)surface.Source);
        var snapshot = surface.Snapshot;
        writer.Write((byte)snapshot.Availability);
        WriteString(writer, snapshot.HeaderText);
        WriteString(writer, snapshot.HintText);
        var rows = snapshot.Rows;
        writer.Write(rows.Count);
        for (var i = 0; i < rows.Count; i++)
        {
            WriteRow(writer, rows[i]);
        }
    }

    /// <summary>
    /// Mirrors WriteSurface field for field. The row count must lie in 0..500000 before the array
    /// is allocated; an out-of-range count throws, so TryDecode reports decode-fail.
    /// </summary>
    private static BoardHotWarmSurface ReadSurface(ref Reader reader)
    {
        var source = (BoardHotWarmSource)reader.ReadByte();
        var availability = (NavBoardAvailability)reader.ReadByte();
        var header = reader.ReadString();
        var hint = reader.ReadString();
        var count = reader.ReadInt32();
        if (count is < 0 or > 500_000)
        {
            throw new InvalidDataException("bad-row-count");
        }

        var rows = new NavBoardRow[count];
        for (var i = 0; i < count; i++)
        {
            rows[i] = ReadRow(ref reader);
        }

        var snapshot = new NavBoardSnapshot(availability, header, hint, rows);
        return new BoardHotWarmSurface(snapshot, source);
    }

    /// <summary>
    /// Writes 34 strings and one byte. This order is the row layout and must match ReadRow's
    /// initializer exactly, because no per-field tag exists to realign a shifted field.
    /// </summary>
    private static void WriteRow(BinaryWriter writer, NavBoardRow row)
    {
        WriteString(writer, row.NoText);
        WriteString(writer, row.Code);
        WriteString(writer, row.Name);
        WriteString(writer, row.InvestType);
        WriteString(writer, row.InvestStyle);
        WriteString(writer, row.LatestDate);
        WriteString(writer, row.LatestNav);
        WriteString(writer, row.AccNav);
        WriteString(writer, row.RiseText);
        WriteString(writer, row.RisePctText);
        // The byte is 0 only when the value equals false, and 1 otherwise. ReadRow maps any
        // non-zero byte back to true.
        writer.Write((byte)(row.IsDayCompareSortable != false ? 1 : 0));
        WriteString(writer, row.CategoryRankText);
        WriteString(writer, row.PrevDate);
        WriteString(writer, row.PrevNav);
        WriteString(writer, row.PrevAccNav);
        WriteString(writer, row.WeekRiseText);
        WriteString(writer, row.WeekRankText);
        WriteString(writer, row.MonthRiseText);
        WriteString(writer, row.MonthRankText);
        WriteString(writer, row.QuarterRiseText);
        WriteString(writer, row.QuarterRankText);
        WriteString(writer, row.HalfYearRiseText);
        WriteString(writer, row.HalfYearRankText);
        WriteString(writer, row.YearRiseText);
        WriteString(writer, row.YearRankText);
        WriteString(writer, row.ThisYearRiseText);
        WriteString(writer, row.ThisYearRankText);
        WriteString(writer, row.TwoYearRiseText);
        WriteString(writer, row.TwoYearRankText);
        WriteString(writer, row.ThreeYearRiseText);
        WriteString(writer, row.ThreeYearRankText);
        WriteString(writer, row.FiveYearRiseText);
        WriteString(writer, row.FiveYearRankText);
        WriteString(writer, row.SinceInceptionRiseText);
        WriteString(writer, row.SinceInceptionRankText);
    }

    /// <summary>
    /// C# evaluates object initializer assignments in textual order, so this list is the read
    /// order. The sortable byte sits right after RisePctText, as in WriteRow.
    /// </summary>
    private static NavBoardRow ReadRow(ref Reader reader)
        => new()
        {
            NoText = reader.ReadString(),
            Code = reader.ReadString(),
            Name = reader.ReadString(),
            InvestType = reader.ReadString(),
            InvestStyle = reader.ReadString(),
            LatestDate = reader.ReadString(),
            LatestNav = reader.ReadString(),
            AccNav = reader.ReadString(),
            RiseText = reader.ReadString(),
            RisePctText = reader.ReadString(),
            IsDayCompareSortable = reader.ReadByte() != 0,
            CategoryRankText = reader.ReadString(),
            PrevDate = reader.ReadString(),
            PrevNav = reader.ReadString(),
            PrevAccNav = reader.ReadString(),
            WeekRiseText = reader.ReadString(),
            WeekRankText = reader.ReadString(),
            MonthRiseText = reader.ReadString(),
            MonthRankText = reader.ReadString(),
            QuarterRiseText = reader.ReadString(),
            QuarterRankText = reader.ReadString(),
            HalfYearRiseText = reader.ReadString(),
            HalfYearRankText = reader.ReadString(),
            YearRiseText = reader.ReadString(),
            YearRankText = reader.ReadString(),
            ThisYearRiseText = reader.ReadString(),
            ThisYearRankText = reader.ReadString(),
            TwoYearRiseText = reader.ReadString(),
            TwoYearRankText = reader.ReadString(),
            ThreeYearRiseText = reader.ReadString(),
            ThreeYearRankText = reader.ReadString(),
            FiveYearRiseText = reader.ReadString(),
            FiveYearRankText = reader.ReadString(),
            SinceInceptionRiseText = reader.ReadString(),
            SinceInceptionRankText = reader.ReadString()
        };

    /// <summary>
    /// Uses the same prefix format as the compare codec: null becomes empty and values over 65535
    /// UTF-8 bytes are cut to 65535. An empty value writes only its two zero length bytes, which
    /// ReadString returns as empty without taking more.
    /// </summary>
    private static void WriteString(BinaryWriter writer, string? value)
    {
        var text = value ?? string.Empty;
        var bytes = Encoding.UTF8.GetBytes(text);
        if (bytes.Length > ushort.MaxValue)
        {
            Array.Resize(ref bytes, ushort.MaxValue);
        }

        writer.Write((ushort)bytes.Length);
        if (bytes.Length > 0)
        {
            writer.Write(bytes);
        }
    }

    /// <summary>
    /// Position cursor passed by ref to ReadSurface and ReadRow, so every read advances the one
    /// shared _pos.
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

        public int ReadInt32() => BinaryPrimitives.ReadInt32LittleEndian(Take(4));

        /// <summary>
        /// Single-byte read used for the enum bytes and the sortable flag. Past the end, it throws
        /// like any other Take.
        /// </summary>
        public byte ReadByte() => Take(1)[0];

        public string ReadString()
        {
            // The length prefix is read little-endian, matching BinaryWriter's UInt16 output.
            var len = BinaryPrimitives.ReadUInt16LittleEndian(Take(2));
            if (len == 0)
            {
                return string.Empty;
            }

            var span = Take(len);
            return Encoding.UTF8.GetString(span);
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            // Requests beyond the remaining bytes throw instead of returning a short slice, so a
            // truncated snapshot never decodes partially.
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
