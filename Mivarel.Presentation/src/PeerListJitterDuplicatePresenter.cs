/*
 * Suppresses a repeat of the same payload arriving within a tick window, returning the values the
 * caller should store for the next check.
 */
namespace Mivarel.Presentation;

public static class PeerListJitterDuplicatePresenter
{
    public const long DefaultWindowTicks = 16L;

    public static bool ShouldSkip(
        string payload,
        long tick,
        string? lastPayloadHash,
        long lastWriteTick,
        out string nextPayloadHash,
        out long nextWriteTick,
        long windowTicks = DefaultWindowTicks)
    {
        // E.g. with the default window of 16, the same payload at tick 110 after a write at 100 is
        // skipped, while at 116 it is written.
        if (payload == lastPayloadHash && (tick - lastWriteTick) < windowTicks)
        {
            nextPayloadHash = lastPayloadHash ?? payload;
            nextWriteTick = lastWriteTick;
            return true;
        }

        nextPayloadHash = payload;
        nextWriteTick = tick;
        return false;
    }
}
