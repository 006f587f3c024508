/*
 * Supplies the fixed ARGB colour tuples for startup progress: a progress colour, a waiting colour
 * and a transparent one.
 */
namespace Mivarel.Presentation;

/// <summary>기동 진행 표시 색상(ARGB).</summary>
public static class StartupJourneyArgbPresenter
{
    /// <summary>진행색.</summary>
    public static (byte A, byte R, byte G, byte B) Blue => (255, 14, 137, 216);

    /// <summary>대기색.</summary>
    public static (byte A, byte R, byte G, byte B) Gray => (255, 85, 91, 102);

    /// <summary>
    /// Alpha 0 makes this fully invisible.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);
}
