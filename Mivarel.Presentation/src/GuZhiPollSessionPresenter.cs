/*
 * Decides whether live refresh should run. Saturdays and Sundays are always out of session; other
 * days defer to the A-share session timeline.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>校准表实时刷新是否处于 A 股盘中</summary>
public static class GuZhiPollSessionPresenter
{
    /// <summary>
    /// 默认使用当前本地时间；周末为非盘中；否则委托 <see cref="IndexMarketSessionTimeline.IsAshareSessionOpen"/>。
    /// </summary>
    public static bool IsActiveSession(DateTime? now = null)
    {
        // Defaults to DateTime.Now, so the result follows the machine's local time zone.
        var at = now ?? DateTime.Now;
        if (at.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
        {
            return false;
        }

        return IndexMarketSessionTimeline.IsAshareSessionOpen(at);
    }
}
