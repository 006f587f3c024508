/*
 * Tests for reading binary NAV and money-fund history files and for replaying adjusted NAV.
 * WriteHist builds each file byte by byte in a per-test temp folder. Paths come from
 * NavHistAsOfLookup with a 64-shard Fnv1aNavShardRouter. The returns tests read these files back
 * as of a date, and the bad-file test checks that broken or mismatched input gives null rather
 * than an exception. The replay test feeds rows straight into NavBinAdjustedNavReplayer and needs
 * no files.
 */
using System.Text;
using Mivarel.Application.NavStore;
using Mivarel.Domain.NavStore;

namespace Mivarel.Tests;

public class NavHistoryJobsTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own GUID-named folder, so parallel test classes never share
    /// files.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "mivarel-hist-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// xUnit calls Dispose after every test, and the recursive delete removes all shard subfolders
    /// the test created.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_root))
            Directory.Delete(_root, recursive: true);
    }

    /// <summary>48-byte header (magic, schema 1, header size, record size, count, first/last date) + records.</summary>
    private static void WriteHist(string path, string magic, int recordSize, IReadOnlyList<(int Date, long[] Values)> rows)
    {
        // The header is 8 magic bytes (the magic must be exactly eight ASCII characters), six ints
        // and two zero longs: 8 + 24 + 16 = 48. The header-size field records this 48.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var w = new BinaryWriter(File.Create(path));
        w.Write(Encoding.ASCII.GetBytes(magic));
        w.Write(1);
        w.Write(48);
        w.Write(recordSize);
        w.Write(rows.Count);
        // The first and last dates come from the ends of the list, so rows must be non-empty and
        // sorted by date.
        w.Write(rows[0].Date);
        w.Write(rows[^1].Date);
        w.Write(0L);
        w.Write(0L);
        foreach (var (date, values) in rows)
        {
            w.Write(date);
            // The zero int pads each date to 8 bytes, so a record is 8 + 8 × values: 32 bytes for
            // the three NAV columns, 24 for the two money columns.
            w.Write(0);
            foreach (var v in values)
                w.Write(v);
        }
    }

    [Fact]
    public void NavAndMoneyPeriodReturnsAsOfDate_FromBinFiles()
    {
        // With 64 shards, the shard number is formatted as two digits in the path, as the EndsWith
        // assertion below checks.
        var router = new Fnv1aNavShardRouter(64);
        // The code is passed with surrounding spaces, yet the assertion expects the path for
        // "000001", so resolution trims the code before routing.
        var navPath = NavHistAsOfLookup.ResolveNavHistPath(_root, router, " 000001 ");
        WriteHist(navPath, "MVNAVH01", 32, new[]
        {
            (20230104, new[] { 1_000_000L, 1_000_000L, 1_000_000L }),
            (20231229, new[] { 1_100_000L, 1_100_000L, 1_100_000L }),
            (20240105, new[] { 1_210_000L, 1_210_000L, 1_210_000L }),
        });
        var moneyPath = NavHistAsOfLookup.ResolveMoneyHistPath(_root, router, "000009");
        WriteHist(moneyPath, "MVMNYH01", 24, new[]
        {
            (20231228, new[] { 5_000L, 1_800_000L }),
            (20240105, new[] { 6_000L, 2_500_000L }),
        });

        // Both lookups end on 20240105. A week back is 20231229, which is present in the NAV file;
        // for the money file the nearest earlier row is 20231228.
        var nav = NavHistAsOfLookup.TryComputeNavPeriodReturns(navPath, 20240105);
        var money = NavHistAsOfLookup.TryComputeMoneyPeriodReturns(moneyPath, 20240105);

        Assert.EndsWith(Path.Combine(router.GetShard("000001").ToString("00"), "000001.nav.bin"), navPath);
        Assert.NotNull(nav);
        // Week and ThisYear both start from the 20231229 row: 1.21 / 1.10 − 1 = 0.1.
        Assert.Equal(0.1m, nav.Week);
        Assert.Equal(0.1m, nav.ThisYear);
        // A year back from 20240105 lands before 20230105, so the as-of start is the 20230104 row
        // at 1.00: 1.21 / 1.00 − 1 = 0.21, the same as since inception.
        Assert.Equal(0.21m, nav.Year);
        Assert.Equal(0.21m, nav.SinceInception);
        // The file starts in 2023, so there is no row two years back and the period is null, not
        // zero.
        Assert.Null(nav.TwoYear);
        Assert.NotNull(money);
        // The expected 0.7 equals the second money column's rise from 1_800_000 to 2_500_000
        // divided by 1_000_000.
        Assert.Equal(0.7m, money.Week);
        Assert.Equal(0.7m, money.SinceInception);
        Assert.Null(money.Year);

        // A start without adjusted NAV compares unit to unit, never adjusted end to unit start.
        var mixedPath = NavHistAsOfLookup.ResolveNavHistPath(_root, router, "000002");
        // long.MinValue in the third column marks the start's adjusted NAV as absent. Unit to unit
        // gives 1.1 / 1.0 − 1 = 0.1; mixing the adjusted end with the unit start would give 2.2 /
        // 1.0 − 1 = 1.2.
        WriteHist(mixedPath, "MVNAVH01", 32, new[]
        {
            (20231229, new[] { 1_000_000L, 1_000_000L, long.MinValue }),
            (20240105, new[] { 1_100_000L, 1_100_000L, 2_200_000L }),
        });
        Assert.Equal(0.1m, NavHistAsOfLookup.TryComputeNavPeriodReturns(mixedPath, 20240105)!.Week);
    }

    [Fact]
    public void BadFilesOrDates_GiveNull()
    {
        var path = Path.Combine(_root, "00", "000001.nav.bin");
        WriteHist(path, "MVNAVH01", 32, new[] { (20240105, new[] { 1_000_000L, 1_000_000L, 1_000_000L }) });
        var moneyAsNav = Path.Combine(_root, "00", "000009.money.bin");
        WriteHist(moneyAsNav, "MVMNYH01", 24, new[] { (20240105, new[] { 1L, 2L }) });

        // 19000100 has day zero, so it is not a valid yyyyMMdd date.
        Assert.Null(NavHistAsOfLookup.TryComputeNavPeriodReturns(path, 19000101 - 1));
        // A money file, with its own magic and 24-byte records, is rejected when read as NAV
        // history.
        Assert.Null(NavHistAsOfLookup.TryComputeNavPeriodReturns(moneyAsNav, 20240105));
        // One extra byte makes the file length disagree with 48 + count × record size, which also
        // yields null.
        using (var fs = new FileStream(path, FileMode.Append))
            fs.WriteByte(0);
        Assert.Null(NavHistAsOfLookup.TryComputeNavPeriodReturns(path, 20240105));
        Assert.Null(NavHistAsOfLookup.TryComputeNavPeriodReturns(Path.Combine(_root, "missing.nav.bin"), 20240105));
    }

    [Fact]
    public void ReplayAdjustedNav_AppliesSplitThenDividend_AndFlagsMismatch()
    {
        // Two rows share 20240102, and the last row has zero unit NAV and no stored adjusted
        // value. Five input rows produce three replayed rows.
        var history = new[]
        {
            new FundNavHistoryRow("000001", 20240102, 1_000_000, null, 1_000_000, 2, 0),
            new FundNavHistoryRow("000001", 20240102, 9_000_000, null, 9_000_000, 1, 0),
            new FundNavHistoryRow("000001", 20240103, 500_000, null, 1_000_000, 1, 0),
            new FundNavHistoryRow("000001", 20240104, 450_000, null, 800_000, 1, 0),
            new FundNavHistoryRow("000001", 20240105, 0, null, null, 1, 0),
        };
        var splits = new[] { new FundSplitEventRow("000001", 20240103, 2, 1, 1) };
        var dividends = new[] { new FundDividendEventRow("000001", 20240104, null, 50_000, 1) };

        var result = NavBinAdjustedNavReplayer.Replay(history, dividends, splits);

        // 2:1 split doubles the factor; dividend 0.05 on 0.45 gives ×(0.50/0.45): adj stays 1.000000.
        Assert.Equal(new long?[] { 1_000_000, 1_000_000, 1_000_000 }, result.Rows.Select(r => r.AdjNav).ToArray());
        // Three rows carry a stored adjusted value to compare. Only 20240104 differs: stored
        // 800_000 against replayed 1_000_000, a gap of 200_000 scaled units.
        Assert.Equal(3, result.ComparedCount);
        Assert.Equal(1, result.MismatchCount);
        Assert.Equal(200_000, result.MaxAbsDiffScaled);
        Assert.Equal(1, result.AppliedSplitCount);
        Assert.Equal(1, result.AppliedDividendCount);
        // A null dividend list throws instead of being treated as empty.
        Assert.Throws<ArgumentNullException>(() => NavBinAdjustedNavReplayer.Replay(history, null!, splits));
    }
}
