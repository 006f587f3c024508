/*
 * Decides whether a filter result returning to the UI thread still belongs to the newest request
 * and the current text.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 键入过滤的纯调度判定：不依赖 UI 类型，方便单测。
/// 这里只回答一个问题：当一个排程结果回到 UI 线程时应不应该被采纳。
/// </summary>
public static class FundKeypadFilterSchedulePresenter
{
    /// <summary>键入去抖窗口（毫秒）：合并短时间内的连续按键，避免每键都触发全量扫描。</summary>
    public const int DebounceMilliseconds = 50;

    /// <summary>
    /// 单一规则：当排程的请求号不是当前最新请求号、或排程时刻的查询文本与当前输入文本不一致时，
    /// 该结果应被丢弃（视为异步旧排程或 UI 线程补发的竞态）。
    /// </summary>
    public static bool ShouldAcceptResult(
        int requestId,
        int latestRequestId,
        string? scheduledQuery,
        string? currentQuery)
    {
        if (requestId != latestRequestId)
        {
            return false;
        }

        // Null and empty texts count as equal, and the ordinal comparison rejects any case or
        // whitespace difference.
        return string.Equals(
            scheduledQuery ?? string.Empty,
            currentQuery ?? string.Empty,
            StringComparison.Ordinal);
    }
}
