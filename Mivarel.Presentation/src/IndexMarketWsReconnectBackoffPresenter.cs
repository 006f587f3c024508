/*
 * Computes exponential reconnect delays for the market WebSocket, clamped between 2 and 60
 * seconds, and decides whether a new reconnect timer should be armed.
 */
using System;

namespace Mivarel.Presentation;

public static class IndexMarketWsReconnectBackoffPresenter
{
    public static readonly TimeSpan MinDelay = TimeSpan.FromSeconds(2);
    public static readonly TimeSpan MaxDelay = TimeSpan.FromSeconds(60);

    public static TimeSpan ResolveDelay(long consecutiveReconnectCount)
    {
        // Counts of zero or less are treated as the first attempt; a cap of 30 keeps the power of
        // two small.
        long n = consecutiveReconnectCount <= 0L ? 1L : consecutiveReconnectCount;
        if (n > 30L)
        {
            n = 30L;
        }

        // The delay doubles with each attempt from 2 seconds: 1 gives 2 s, 2 gives 4 s, 3 gives 8
        // s, 5 gives 32 s, and 6 gives 64 s, which is capped to 60 s.
        double seconds = MinDelay.TotalSeconds * Math.Pow(2, n - 1L);
        if (seconds > MaxDelay.TotalSeconds)
        {
            seconds = MaxDelay.TotalSeconds;
        }

        if (seconds < MinDelay.TotalSeconds)
        {
            seconds = MinDelay.TotalSeconds;
        }

        return TimeSpan.FromSeconds(seconds);
    }

    /// <summary>用户主动退出后台 / 已有连接或正在重连时不排新的重连定时器。</summary>
    public static bool ShouldArmReconnect(bool intentionalStop, bool streamAlive, bool streamConnecting)
    {
        if (intentionalStop || streamAlive || streamConnecting)
        {
            return false;
        }

        return true;
    }
}
