// Stand-in for the package download site, which cannot be had here: the one writer of the binary NAV history files.
using System.Globalization;
using System.Text;

namespace Mivarel.Stubs.PackageSite;

/// <summary>
/// Writes a CSV history (<c>trade_date,unit_nav,acc_nav,adj_nav</c> or <c>trade_date,mwfsy,qrnhsyl</c>;
/// '#' lines are comments, a blank value is null) in the layout of Mivarel.Domain.NavStore.Binary:
/// little-endian 48-byte header (magic, schema 1, header size, record size, count, first/last trade
/// date, two zero longs), then records sorted by trade date, values scaled by 1e6, null = long.MinValue.
/// </summary>
internal static class NavHistBinWriter
{
    private const int HeaderSize = 48;

    /// <summary>Same routing as the library's <c>Fnv1aNavShardRouter(64)</c>: FNV-1a 32-bit over the UTF-8 code.</summary>
    public static int Shard(string fundCode)
    {
        var hash = 2166136261u;
        foreach (var b in Encoding.UTF8.GetBytes(fundCode.Trim()))
        {
            hash ^= b;
            hash *= 16777619u;
        }
        return (int)(hash % 64u);
    }

    public static byte[] FromCsv(string csvPath, bool isMoney)
    {
        var rows = File.ReadLines(csvPath)
            .Where(l => l.Length > 0 && l[0] != '#')
            .Skip(1) // column names
            .Select(l => l.Split(','))
            .OrderBy(c => int.Parse(c[0], CultureInfo.InvariantCulture))
            .ToList();
        var recordSize = isMoney ? 24 : 32;

        using var ms = new MemoryStream();
        using (var w = new BinaryWriter(ms, Encoding.ASCII, leaveOpen: true))
        {
            w.Write(Encoding.ASCII.GetBytes(isMoney ? "MVMNYH01" : "MVNAVH01"));
            w.Write(1);
            w.Write(HeaderSize);
            w.Write(recordSize);
            w.Write(rows.Count);
            w.Write(rows.Count == 0 ? 0 : int.Parse(rows[0][0], CultureInfo.InvariantCulture));
            w.Write(rows.Count == 0 ? 0 : int.Parse(rows[^1][0], CultureInfo.InvariantCulture));
            w.Write(0L);
            w.Write(0L);
            foreach (var c in rows)
            {
                w.Write(int.Parse(c[0], CultureInfo.InvariantCulture));
                w.Write(0);
                for (var i = 1; i < recordSize / 8; i++)
                    w.Write(Scaled(i < c.Length ? c[i] : ""));
            }
        }
        return ms.ToArray();
    }

    private static long Scaled(string value) =>
        string.IsNullOrWhiteSpace(value)
            ? long.MinValue
            : (long)Math.Round(decimal.Parse(value, CultureInfo.InvariantCulture) * 1_000_000m, MidpointRounding.AwayFromZero);
}
