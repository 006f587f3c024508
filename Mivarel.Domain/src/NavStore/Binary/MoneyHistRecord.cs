using System.Runtime.InteropServices;

namespace Mivarel.Domain.NavStore.Binary;

/// <summary>
/// One 24-byte money-fund row of a .money.bin file: per-10k income and 7-day annualised yield, × 10⁶.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct MoneyHistRecord
{
    public int TradeDate;
    public int Reserved;
    public long Mwfsy;
    public long Qrnhsyl;
}
