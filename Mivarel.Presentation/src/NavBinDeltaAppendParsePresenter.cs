/*
 * Builds and parses a flat run of records, each a 16-byte little-endian header (body length as
 * uint32, tag as uint32, offset hint as uint64) followed by that many body bytes.
 * BuildSyntheticAppendPayload writes exactly the layout Parse reads, so tests can round-trip a
 * payload and compare record counts and checksums. Parse walks forward through the buffer and
 * stops at the first header or body that does not fit.
 */
using System.Buffers.Binary;

namespace Mivarel.Presentation;

/// <summary>
/// 与 <c>nav_delta_append</c> 同一 TLV 外壳的解析参考（计数 + 校验和），供 Application 随机载荷测强一致。
/// </summary>
public static class NavBinDeltaAppendParsePresenter
{
    public const int RecordHeaderBytes = 16;

    public readonly record struct ParseResult(int RecordCount, long PayloadBytes, long Checksum);

    public static byte[] BuildSyntheticAppendPayload(int recordCount, int payloadPerRecord)
    {
        if (recordCount < 0 || payloadPerRecord < 0)
            throw new ArgumentOutOfRangeException();
        var blockLen = RecordHeaderBytes + payloadPerRecord;
        // The checked multiply throws OverflowException if the total size exceeds int range; for
        // example, 3 records of 4 body bytes need 3 * (16 + 4) = 60 bytes.
        var buf = new byte[checked(recordCount * blockLen)];
        for (var i = 0; i < recordCount; i++)
        {
            var off = i * blockLen;
            BinaryPrimitives.WriteUInt32LittleEndian(buf.AsSpan(off), (uint)payloadPerRecord);
            // The tag and every body byte are i & 0xFF, so they wrap after 256 records, while the
            // offset hint keeps the full index.
            BinaryPrimitives.WriteUInt32LittleEndian(buf.AsSpan(off + 4), (uint)(i & 0xFF));
            BinaryPrimitives.WriteUInt64LittleEndian(buf.AsSpan(off + 8), (ulong)i);
            buf.AsSpan(off + RecordHeaderBytes, payloadPerRecord).Fill((byte)(i & 0xFF));
        }

        return buf;
    }

    public static ParseResult Parse(ReadOnlySpan<byte> payload)
    {
        var records = 0;
        long checksum = 0;
        var position = 0;
        while (position + RecordHeaderBytes <= payload.Length)
        {
            var recLen = BinaryPrimitives.ReadUInt32LittleEndian(payload[position..]);
            var tag = BinaryPrimitives.ReadUInt32LittleEndian(payload[(position + 4)..]);
            var offsetHint = BinaryPrimitives.ReadUInt64LittleEndian(payload[(position + 8)..]);
            position += RecordHeaderBytes;
            // Stops on a length that cannot be an int or that overruns the remaining bytes, so a
            // truncated trailing record is neither counted nor summed.
            if (recLen > int.MaxValue || (int)recLen > payload.Length - position)
                break;

            var body = payload.Slice(position, (int)recLen);
            // Worked example: record i = 1 with 2 body bytes adds hint 1 + tag 1 + bytes 1 + 1 =
            // 4.
            checksum += (long)offsetHint + tag;
            foreach (var b in body)
                checksum += b;

            position += (int)recLen;
            records++;
        }

        // PayloadBytes is the whole input length, including any trailing bytes left unparsed.
        return new ParseResult(records, payload.Length, checksum);
    }
}
