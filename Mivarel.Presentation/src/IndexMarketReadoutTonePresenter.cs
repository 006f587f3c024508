/*
 * Maps a readout light tone to a fixed opaque ARGB colour, with any tone other than Positive,
 * Caution or Negative falling back to grey.
 */
namespace Mivarel.Presentation;

/// <summary>图例数字灯。</summary>
public static class IndexMarketReadoutTonePresenter
{
    public static (byte A, byte R, byte G, byte B) ResolveArgb(ChartReadoutLightTone tone)
    {
        return tone switch
        {
            ChartReadoutLightTone.Positive => (255, 102, 224, 192),
            ChartReadoutLightTone.Caution => (255, 240, 162, 2),
            ChartReadoutLightTone.Negative => (255, 255, 138, 128),
            _ => (255, 180, 180, 180)
        };
    }
}
