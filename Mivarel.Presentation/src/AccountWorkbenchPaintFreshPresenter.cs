/*
 * Treats the last paint as fresh when its tick is positive and falls within the window (30 000 ms
 * by default) before now; a tick of zero counts as never painted.
 */
namespace Mivarel.Presentation;

/// <summary>工作台快路径：判断上次绘制是否仍在短时间窗口内。</summary>
public static class AccountWorkbenchPaintFreshPresenter
{
    public const int FreshWindowMs = 30_000;

    public static bool IsFresh(long lastTick, long? nowTick = null, int windowMs = FreshWindowMs)
    {
        var now = nowTick ?? Environment.TickCount64;
        return lastTick > 0 && now - lastTick < windowMs;
    }
}
