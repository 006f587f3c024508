using System.Runtime.InteropServices;

namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// The 48-byte header shared by .nav.bin and .money.bin files; only the magic differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct NavHistFileHeader
{
    public NavBinFileHeaderBase Base;
    public int FirstTradeDate;
    public int LastTradeDate;
    public long Reserved0;
    public long Reserved1;
}
