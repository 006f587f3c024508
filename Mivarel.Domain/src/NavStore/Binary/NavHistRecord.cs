using System.Runtime.InteropServices;

namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// One 32-byte NAV row of a .nav.bin file. NAVs are stored × 10⁶; <see cref="NavBinNull.Int64"/> means null.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct NavHistRecord
{
    public int TradeDate;
    public int Reserved;
    public long UnitNav;
    public long AccNav;
    public long AdjNav;
}
