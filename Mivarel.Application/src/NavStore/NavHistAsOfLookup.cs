/*
 * Computes period returns for a fund from a binary history file whose records are sorted by trade
 * date in ascending order. Paths come from a two-digit shard folder and the trimmed fund code. A
 * file is used only if its 48-byte header passes the magic, schema-version and exact-length
 * checks; it is then memory-mapped read-only. The end value is the record dated exactly on the
 * as-of day, or else the caller's item. Each period's start is the last record at or before a
 * calendar anchor, found by binary search. NAV files give relative ratios; money files give
 * absolute differences of the scaled Qrnhsyl value.
 */
using System.Globalization;
using System.IO.MemoryMappedFiles;
using System.Runtime;
using System.Runtime.InteropServices;
using Mivarel.Domain.NavStore.Binary;

namespace Mivarel.Application.NavStore;

public static class NavHistAsOfLookup
{
    /// <summary>
    /// The trimmed code is used for both routing and the file name. For example, shard 7 and "
    /// 000001 " give historyRoot/07/000001.nav.bin. Shards of 100 or more format to three digits.
    /// </summary>
    public static string ResolveNavHistPath(string historyRoot, INavShardRouter shardRouter, string fundCode)
    {
        var fund = fundCode.Trim();
        var shard = shardRouter.GetShard(fund);
        return Path.Combine(historyRoot, shard.ToString("00", CultureInfo.InvariantCulture), fund + ".nav.bin");
    }

    /// <summary>
    /// Uses the same shard folder as the NAV path but the ".money.bin" suffix, so both files for a
    /// fund sit side by side.
    /// </summary>
    public static string ResolveMoneyHistPath(string historyRoot, INavShardRouter shardRouter, string fundCode)
    {
        var fund = fundCode.Trim();
        var shard = shardRouter.GetShard(fund);
        return Path.Combine(historyRoot, shard.ToString("00", CultureInfo.InvariantCulture), fund + ".money.bin");
    }

    /// <summary>
    /// With no item there is no fallback, so the result is null unless the file holds a record
    /// dated exactly asOfYmd.
    /// </summary>
    public static NavHistPeriodReturns? TryComputeNavPeriodReturns(string histPath, int asOfYmd) =>
        TryComputeNavPeriodReturnsForItem(histPath, asOfYmd, null);

    /// <summary>
    /// 净值升序 bin 上做 as-of；asOfYmd 当日有记录时用当日复权/单位净值作为计算结束价，
    /// 当日缺失时退回 item 中的 F8（优先）/ F2。
    /// 起点取锚定日当日或之前最近一条（起点不早于 <paramref name="asOfYmd"/> 则为 null）。
    /// </summary>
    public static NavHistPeriodReturns? TryComputeNavPeriodReturnsForItem(
        string histPath,
        int asOfYmd,
        global::Mivarel.Application.AppNode.FundBoardNavAsOfItem? item)
    {
        // Dates are yyyymmdd integers, so this rejects zero and other unset values before any file
        // access.
        if (asOfYmd < 19000101)
            return null;
        // An empty or malformed file returns null before mapping, so no zero-length view is ever
        // created.
        if (!File.Exists(histPath) || !TryReadNavHeader(histPath, out var header) || header.Base.RecordCount == 0)
            return null;

        // Capacity 0 maps the whole file. Every read, including all ten period lookups in the
        // returned record, happens before these usings dispose the view.
        using var mmf = MemoryMappedFile.CreateFromFile(histPath, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);
        using var accessor = mmf.CreateViewAccessor(0, 0, MemoryMappedFileAccess.Read);

        NavEndNav end;
        // Only a record on the exact as-of day becomes the end value. An earlier nearest record is
        // not used; the item fallback applies instead.
        if (TryReadNavAtOrBefore(accessor, header, asOfYmd, out var pointRow) && pointRow.TradeDate == asOfYmd)
            end = NavEndNav.FromRecord(pointRow);
        else if (item is null || !TryEndNavFromItem(item, out end))
            return null;

        // Anchors come from DateOnly arithmetic, which clamps to the month end. For as-of
        // 20240331, Month gives 20240229, Quarter 20231231 and Week 20240324. ThisYear anchors on
        // 1 January, so its start is usually the last record of the previous year.
        var asOfDate = YmdToDate(asOfYmd);
        return new NavHistPeriodReturns(
            Week: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarDays(asOfDate, -7)),
            Month: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarMonths(asOfDate, -1)),
            Quarter: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarMonths(asOfDate, -3)),
            HalfYear: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarMonths(asOfDate, -6)),
            Year: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarYears(asOfDate, -1)),
            ThisYear: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, new DateOnly(asOfDate.Year, 1, 1)),
            TwoYear: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarYears(asOfDate, -2)),
            ThreeYear: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarYears(asOfDate, -3)),
            FiveYear: TryReturnRatio(accessor, header, end, endTradeDateYmd: asOfYmd, AddCalendarYears(asOfDate, -5)),
            SinceInception: TryReturnSinceInception(accessor, header, end, asOfYmd));
    }

    public static NavHistPeriodReturns? TryComputeMoneyPeriodReturns(string histPath, int asOfYmd) =>
        TryComputeMoneyPeriodReturnsForItem(histPath, asOfYmd, null);

    /// <summary>
    /// 货币基金区间收益差，as-of 规则与净值期末一致；本接口只返回绝对差 ΔQrnhsyl。
    /// </summary>
    public static NavHistPeriodReturns? TryComputeMoneyPeriodReturnsForItem(
        string histPath,
        int asOfYmd,
        global::Mivarel.Application.AppNode.FundBoardNavAsOfItem? item)
    {
        if (asOfYmd < 19000101)
            return null;
        if (!File.Exists(histPath) || !TryReadMoneyHeader(histPath, out var header) || header.Base.RecordCount == 0)
            return null;

        using var mmf = MemoryMappedFile.CreateFromFile(histPath, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);
        using var accessor = mmf.CreateViewAccessor(0, 0, MemoryMappedFileAccess.Read);

        int endTradeDate;
        decimal endQ;
        // The exact-day rule matches the NAV path. The end date then comes from the record itself.
        if (TryReadMoneyAtOrBefore(accessor, header, asOfYmd, out var pointRow) && pointRow.TradeDate == asOfYmd)
        {
            endQ = ScaleMoney(pointRow.Qrnhsyl);
            endTradeDate = pointRow.TradeDate;
        }
        else
        {
            // With the item fallback, the end date is asOfYmd, so every start record must still be
            // strictly earlier than the as-of day.
            if (item?.F3 is { } f3)
            {
                endQ = (decimal)f3;
                endTradeDate = asOfYmd;
            }
            else
                return null;
        }

        var asOfDate = YmdToDate(asOfYmd);

        // A period is null when no record lies at or before the anchor, for example when the fund
        // is younger than the period. It is also null when the only candidate is not earlier than
        // the end. For example, ThisYear on an as-of date of 1 January finds the as-of record
        // itself.
        decimal? Diff(DateOnly anchor)
        {
            var ay = DateToYmd(anchor);
            if (!TryReadMoneyAtOrBefore(accessor, header, ay, out var start))
                return null;
            if (start.TradeDate >= endTradeDate)
                return null;

            var startQ = ScaleMoney(start.Qrnhsyl);
            return endQ - startQ;
        }

        decimal? since = TryMoneySince(accessor, header, endTradeDate, endQ);
        return new NavHistPeriodReturns(
            Week: Diff(AddCalendarDays(asOfDate, -7)),
            Month: Diff(AddCalendarMonths(asOfDate, -1)),
            Quarter: Diff(AddCalendarMonths(asOfDate, -3)),
            HalfYear: Diff(AddCalendarMonths(asOfDate, -6)),
            Year: Diff(AddCalendarYears(asOfDate, -1)),
            ThisYear: Diff(new DateOnly(asOfDate.Year, 1, 1)),
            TwoYear: Diff(AddCalendarYears(asOfDate, -2)),
            ThreeYear: Diff(AddCalendarYears(asOfDate, -3)),
            FiveYear: Diff(AddCalendarYears(asOfDate, -5)),
            SinceInception: since);
    }

    /// <summary>
    /// A positive F8 wins. F2 is kept as Unit when positive, so ComputeNavReturnRatio can still use
    /// unit-to-unit if the start record lacks an adjusted NAV. Returning false makes the caller
    /// return null.
    /// </summary>
    private static bool TryEndNavFromItem(global::Mivarel.Application.AppNode.FundBoardNavAsOfItem item, out NavEndNav endNav)
    {
        endNav = default;
        if (item.F8 is { } adj && adj > 0)
        {
            endNav = new NavEndNav(
                Unit: item.F2 is { } u && u > 0 ? (decimal)u : 0m,
                AdjOnly: (decimal)adj,
                UseAdj: true);
            return true;
        }

        if (item.F2 is { } unit && unit > 0)
        {
            endNav = new NavEndNav(
                Unit: (decimal)unit,
                AdjOnly: null,
                UseAdj: false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Index 0 is read directly at HeaderSize, which assumes at least one record; both callers
    /// check RecordCount beforehand.
    /// </summary>
    private static decimal? TryReturnSinceInception(MemoryMappedViewAccessor accessor, NavHistFileHeader header, NavEndNav end, int endTradeDateYmd)
    {
        // 成立以来对比升序第一条记录。
        accessor.Read(header.Base.HeaderSize, out NavHistRecord startRow);
        if (startRow.TradeDate <= 0 || startRow.TradeDate >= endTradeDateYmd)
            return null;
        return ComputeNavReturnRatio(startRow, end);
    }

    /// <summary>
    /// Money files share the NAV header layout. The first record is compared with the same
    /// strict-earlier rule as the other periods.
    /// </summary>
    private static decimal? TryMoneySince(MemoryMappedViewAccessor accessor, NavHistFileHeader header, int endTradeDateYmd, decimal endQ)
    {
        accessor.Read(header.Base.HeaderSize, out MoneyHistRecord startRow);
        if (startRow.TradeDate <= 0 || startRow.TradeDate >= endTradeDateYmd)
            return null;
        return endQ - ScaleMoney(startRow.Qrnhsyl);
    }

    /// <summary>
    /// The anchor is converted back to yyyymmdd so it can be compared with the integer TradeDate
    /// values in the file.
    /// </summary>
    private static decimal? TryReturnRatio(MemoryMappedViewAccessor accessor, NavHistFileHeader header, NavEndNav end, int endTradeDateYmd, DateOnly anchorCalendar)
    {
        var ay = DateToYmd(anchorCalendar);
        if (!TryReadNavAtOrBefore(accessor, header, ay, out var startRow))
            return null;
        if (startRow.TradeDate >= endTradeDateYmd)
            return null;

        return ComputeNavReturnRatio(startRow, end);
    }

    /// <summary>
    /// Adjusted values are compared only with adjusted values, and unit values only with unit
    /// values. For example, start adj 1.25 and end adj 1.50 give 0.2. When adjusted comparison is
    /// impossible but both unit values are positive, the unit ratio is used. Otherwise the result
    /// is null.
    /// </summary>
    private static decimal? ComputeNavReturnRatio(NavHistRecord start, NavEndNav end)
    {
        var startUnit = ScaleNav(start.UnitNav);
        var startAdj = ScaleNav(start.AdjNav);

        if (end.UseAdj && startAdj is > 0 && end.AdjOnly is > 0)
            return (end.AdjOnly!.Value - startAdj.Value) / startAdj.Value;

        if (startUnit is > 0 && end.Unit > 0)
            return (end.Unit - startUnit.Value) / startUnit.Value;

        return null;
    }

    private static bool TryReadNavHeader(string path, out NavHistFileHeader header) =>
        TryReadHistHeader(path, NavBinSchema.MagicNavHist, out header);

    private static bool TryReadMoneyHeader(string path, out NavHistFileHeader header) =>
        TryReadHistHeader(path, NavBinSchema.MagicMoneyHist, out header);

    /// <summary>
    /// Any I/O or read exception becomes false, so callers treat unreadable files as absent.
    /// </summary>
    private static bool TryReadHistHeader(string path, ReadOnlySpan<byte> magic, out NavHistFileHeader header)
    {
        header = default;
        try
        {
            using var fs = File.OpenRead(path);
            Span<byte> head = stackalloc byte[48];
            if (fs.Read(head) != 48)
                return false;
            header = MemoryMarshal.Read<NavHistFileHeader>(head);
            if (!header.Base.MagicEquals(magic) || header.Base.SchemaVersion != 1)
                return false;

            // The product is computed in long so that large record counts cannot overflow int.
            // Truncated files and files with trailing bytes both fail this equality.
            var expectedLen = header.Base.HeaderSize + (long)header.Base.RecordSize * header.Base.RecordCount;
            var actualLen = new FileInfo(path).Length;
            return actualLen == expectedLen;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Binary search for the last index whose TradeDate is at most targetYmd; it relies on
    /// ascending order. For dates 20240102, 20240105 and 20240108 with target 20240106, the search
    /// settles on index 1. A target before the first record leaves foundIndex at -1.
    /// </summary>
    private static bool TryReadNavAtOrBefore(
        MemoryMappedViewAccessor accessor,
        NavHistFileHeader header,
        int targetYmd,
        out NavHistRecord record)
    {
        record = default;
        if (header.Base.RecordCount == 0)
            return false;

        var lo = 0;
        var hi = header.Base.RecordCount - 1;
        var foundIndex = -1;
        while (lo <= hi)
        {
            var mid = lo + ((hi - lo) >> 1);
            var row = ReadNavRecord(accessor, header, mid);

            if (row.TradeDate <= targetYmd)
            {
                foundIndex = mid;
                lo = mid + 1;
            }
            else
            {
                hi = mid - 1;
            }
        }

        if (foundIndex < 0)
            return false;

        record = ReadNavRecord(accessor, header, foundIndex);
        // The match must also be dated strictly after 19000101, so placeholder dates never count
        // as found.
        return record.TradeDate > 19000101;
    }

    /// <summary>
    /// Same search as TryReadNavAtOrBefore, but over money records.
    /// </summary>
    private static bool TryReadMoneyAtOrBefore(
        MemoryMappedViewAccessor accessor,
        NavHistFileHeader header,
        int targetYmd,
        out MoneyHistRecord record)
    {
        record = default;
        if (header.Base.RecordCount == 0)
            return false;

        var lo = 0;
        var hi = header.Base.RecordCount - 1;
        var foundIndex = -1;
        while (lo <= hi)
        {
            var mid = lo + ((hi - lo) >> 1);
            var row = ReadMoneyRecord(accessor, header, mid);

            if (row.TradeDate <= targetYmd)
            {
                foundIndex = mid;
                lo = mid + 1;
            }
            else
            {
                hi = mid - 1;
            }
        }

        if (foundIndex < 0)
            return false;

        record = ReadMoneyRecord(accessor, header, foundIndex);
        return record.TradeDate > 19000101;
    }

    /// <summary>
    /// The index is widened to long before multiplying so that offsets past 2 GB stay correct.
    /// </summary>
    private static NavHistRecord ReadNavRecord(MemoryMappedViewAccessor accessor, NavHistFileHeader header, int index)
    {
        var offset = header.Base.HeaderSize + (long)index * header.Base.RecordSize;
        accessor.Read(offset, out NavHistRecord row);
        return row;
    }

    private static MoneyHistRecord ReadMoneyRecord(MemoryMappedViewAccessor accessor, NavHistFileHeader header, int index)
    {
        var offset = header.Base.HeaderSize + (long)index * header.Base.RecordSize;
        accessor.Read(offset, out MoneyHistRecord row);
        return row;
    }

    /// <summary>
    /// Fixed point with six decimals: raw 1234567 gives 1.234567. The null sentinel gives null,
    /// which ComputeNavReturnRatio treats as unusable.
    /// </summary>
    private static decimal? ScaleNav(long raw) => NavBinNull.ToNullableInt64(raw) is { } value
        ? value / 1_000_000m
        : null;

    /// <summary>
    /// Unlike ScaleNav, a null sentinel maps to 0, so a missing Qrnhsyl enters the differences as
    /// zero.
    /// </summary>
    private static decimal ScaleMoney(long raw) => NavBinNull.ToNullableInt64(raw) is { } value
        ? value / 1_000_000m
        : 0m;

    /// <summary>
    /// 20240331 splits into 2024, 3 and 31. An impossible month or day makes the DateOnly
    /// constructor throw.
    /// </summary>
    private static DateOnly YmdToDate(int ymd)
    {
        var y = ymd / 10_000;
        var md = ymd % 10_000;
        var m = md / 100;
        var d = md % 100;
        return new DateOnly(y, m, d);
    }

    /// <summary>
    /// Inverse of YmdToDate. For example, 2024-02-29 gives 20240229, which is comparable with
    /// TradeDate values.
    /// </summary>
    private static int DateToYmd(DateOnly date) =>
        date.Year * 10_000 + date.Month * 100 + date.Day;

    private static DateOnly AddCalendarDays(DateOnly date, int days) => date.AddDays(days);

    private static DateOnly AddCalendarMonths(DateOnly date, int months) => date.AddMonths(months);

    private static DateOnly AddCalendarYears(DateOnly date, int years) => date.AddYears(years);

    /// <summary>
    /// UseAdj is true only when AdjOnly holds a positive adjusted NAV. Unit is 0 when no positive
    /// unit NAV is known.
    /// </summary>
    private readonly record struct NavEndNav(
        decimal Unit,
        decimal? AdjOnly,
        bool UseAdj)
    {
        /// <summary>
        /// The adjusted NAV is preferred, but a positive unit NAV is kept alongside it for the
        /// unit-to-unit fallback.
        /// </summary>
        public static NavEndNav FromRecord(NavHistRecord record)
        {
            var adj = ScaleNav(record.AdjNav);
            var unit = ScaleNav(record.UnitNav);
            if (adj is > 0)
                return new NavEndNav(unit ?? 0m, adj, UseAdj: true);
            if (unit is > 0)
                return new NavEndNav(unit.Value, null, UseAdj: false);
            // With neither NAV positive the default value has Unit 0 and UseAdj false, so
            // every ratio computed from it is null.
            return default;
        }
    }
}

/// <summary>净值为期末值相对起期值的比例差 (end - start) / start；货币基金为绝对差。</summary>
public sealed record NavHistPeriodReturns(
    decimal? Week,
    decimal? Month,
    decimal? Quarter,
    decimal? HalfYear,
    decimal? Year,
    decimal? ThisYear,
    decimal? TwoYear,
    decimal? ThreeYear,
    decimal? FiveYear,
    decimal? SinceInception);
