using System.Runtime.InteropServices;

namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// The common 24-byte head of every .bin history file (little-endian): 8-byte magic, schema
/// version, header size (offset of record 0), record size and record count.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public unsafe struct NavBinFileHeaderBase
{
    public fixed byte Magic[8];
    public int SchemaVersion;
    public int HeaderSize;
    public int RecordSize;
    public int RecordCount;

    public bool MagicEquals(ReadOnlySpan<byte> magic)
    {
        fixed (byte* p = Magic)
        {
            return new ReadOnlySpan<byte>(p, 8).SequenceEqual(magic);
        }
    }
}
