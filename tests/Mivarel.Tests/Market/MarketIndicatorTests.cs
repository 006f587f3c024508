/*
 * Checks the simple moving average and the helpers for the cross of two moving averages. These
 * cover fill bands where the fast line is above or below the slow one, cross markers, sound alerts
 * that fire only for a newer cross, and normalising the stored sound scheme.
 */
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Indicators and the 2-MA cross.
public class MarketIndicatorTests
{
    [Fact]
    public void ComputeSma_LeadingNaN_ThenRollingMean()
    {
        // A period-2 average over 1 to 4 has no value at the first point, shown as NaN, then 1.5,
        // 2.5 and 3.5. A period of 0 or empty input yields an empty array.
        var sma = IndexMarketCandleMapper.ComputeSma([1, 2, 3, 4], 2);

        Assert.True(double.IsNaN(sma[0]));
        Assert.Equal([1.5, 2.5, 3.5], sma.Skip(1));
        Assert.Empty(IndexMarketCandleMapper.ComputeSma([1, 2, 3], 0));
        Assert.Empty(IndexMarketCandleMapper.ComputeSma([], 2));
    }

    [Fact]
    public void Ma2Cross_BandsMarkersAndAlert()
    {
        double[] fast = [1, 2, 3, 4, 3, 2, 1];
        double[] slow = [2, 2.5, 2.5, 2.5, 2.5, 2.5, 2.5];

        // Fast is below slow at indices 0 and 1, above at 2 to 4, and below again at 5 and 6,
        // which gives three bands.
        var bands = IndexMarketMa2CrossPresenter.BuildFillSegments(fast, slow);
        Assert.Equal(
            [new(0, 1, IndexMarketMa2CrossBandKind.Bear), new(2, 4, IndexMarketMa2CrossBandKind.Bull), new(5, 6, IndexMarketMa2CrossBandKind.Bear)],
            bands);

        // Markers sit at the first index after each change of side: up at 2 and down at 5.
        var markers = IndexMarketMa2CrossPresenter.BuildCrossMarkers(fast, slow);
        Assert.Equal(
            [new(2, IndexMarketMa2CrossMarkerKind.Up), new(5, IndexMarketMa2CrossMarkerKind.Down)],
            markers);

        // Cold start only records the newest visible cross; a later newer cross sounds.
        Assert.False(IndexMarketMa2CrossAlertPresenter.TryResolveAlert(
            true, IndexMarketMa2CrossSoundScheme.Dual, markers.Take(1).ToList(), 0, 7, -1, out _, out var next));
        // Starting from -1 with only the index-2 marker, the call records 2 as the last seen cross
        // without sounding.
        Assert.Equal(2, next);
        // With 2 already seen, the down cross at 5 is newer, so it sounds, and the Dual scheme
        // maps it to the down asset.
        Assert.True(IndexMarketMa2CrossAlertPresenter.TryResolveAlert(
            true, IndexMarketMa2CrossSoundScheme.Dual, markers, 0, 7, next, out var alert, out next));
        Assert.Equal(5, next);
        Assert.Equal(IndexMarketMa2CrossAlertPresenter.DownAsset,
            IndexMarketMa2CrossAlertPresenter.ResolveAssetUri(IndexMarketMa2CrossSoundScheme.Dual, alert.Kind));
    }

    [Fact]
    public void SoundScheme_CorruptSettingFallsBackToSoft()
    {
        // The name is trimmed and matched without regard to case; an unknown name falls back to
        // Soft.
        Assert.Equal(IndexMarketMa2CrossSoundScheme.Sharp, IndexMarketMa2CrossAlertPresenter.NormalizeScheme(" sharp "));
        Assert.Equal(IndexMarketMa2CrossSoundScheme.Soft, IndexMarketMa2CrossAlertPresenter.NormalizeScheme("loud"));
    }
}
