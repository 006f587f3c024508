/*
 * Round-trips the two board cache codecs and checks how decoding rejects stale or damaged bytes.
 * Each Encode call stamps a version string into the bytes, and TryDecode succeeds only when that
 * version matches the active one; otherwise it reports a reason code through its out parameter.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Tests;

public class BoardCacheCodecTests
{
    [Fact]
    public void CompareCodec_RoundTrip_IsTiedToActiveVersion()
    {
        var payload = new BoardCompareApplyPayload { WeekRiseText = "1.23%", WeekRiseUp = true, PrevDateText = "2024-01-04", PrevNavText = "1.0100", PrevAccNavText = "2.0200" };
        // The whitespace key does not survive the round trip, so one entry comes back.
        var bytes = BoardCompareCacheCodec.Encode("v1", new Dictionary<string, BoardCompareApplyPayload> { ["000001"] = payload, [" "] = payload });

        // Version matching ignores case.
        Assert.True(BoardCompareCacheCodec.TryDecode(bytes, "V1", out var map, out _));
        var back = Assert.Single(map).Value;
        Assert.Equal(("1.23%", true), (back.WeekRiseText, back.WeekRiseUp));
        Assert.Equal(("2024-01-04", "1.0100", "2.0200"), (back.PrevDateText, back.PrevNavText, back.PrevAccNavText));

        // A version mismatch yields false, the version-mismatch reason and an empty map rather
        // than null.
        Assert.False(BoardCompareCacheCodec.TryDecode(bytes, "v2", out map, out var reason));
        Assert.Equal("version-mismatch", reason);
        Assert.Empty(map);
    }

    [Fact]
    public void HotWarmPairCodec_RoundTrip_AndRejectsDamagedData()
    {
        var row = new NavBoardRow { Code = "000001", Name = "测试", LatestNav = "1.2345", WeekRiseText = "0.50%" };
        var pair = new BoardHotWarmPair(
            new BoardHotWarmSurface(new NavBoardSnapshot(NavBoardAvailability.Ready, "最新净值", "", new[] { row }), BoardHotWarmSource.BinaryPackage),
            new BoardHotWarmSurface(new NavBoardSnapshot(NavBoardAvailability.Empty, "货币", "无数据", Array.Empty<NavBoardRow>()), BoardHotWarmSource.NonBinaryFallback));
        var bytes = BoardHotWarmPairCacheCodec.Encode("v7", pair);

        // Surrounding spaces on the active version are ignored.
        Assert.True(BoardHotWarmPairCacheCodec.TryDecode(bytes, " v7 ", out var back, out _));
        var backRow = Assert.Single(back!.Latest.Rows);
        Assert.Equal(("000001", "测试", "1.2345", "0.50%"), (backRow.Code, backRow.Name, backRow.LatestNav, backRow.WeekRiseText));
        Assert.Equal((NavBoardAvailability.Empty, "无数据", BoardHotWarmSource.NonBinaryFallback), (back.Money.Availability, back.Money.HintText, back.MoneySurface.Source));
        // IsBinary is false for a pair whose money surface came from the non-binary fallback, even
        // though the latest surface is binary.
        Assert.False(back.IsBinary);

        // Cutting off the last three bytes makes decoding fail.
        Assert.False(BoardHotWarmPairCacheCodec.TryDecode(bytes.AsSpan(0, bytes.Length - 3), "v7", out _, out var reason));
        Assert.Equal("decode-fail", reason);
        // Overwriting the first byte is caught by the header check rather than reported as a
        // decode failure.
        bytes[0] = (byte)'X';
        Assert.False(BoardHotWarmPairCacheCodec.TryDecode(bytes, "v7", out _, out reason));
        Assert.Equal("bad-magic", reason);
    }
}
