using System;
using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 报告页「摘要 + 时间线」当前内存负载。
/// <para>
/// 不含 UI 组件引用；仅保存 <see cref="AccountReportSummary"/> 与
/// <see cref="AccountReportTimelineItem"/> 集合，供面板二次渲染与判空。
/// </para>
/// </summary>
public sealed class AccountReportPayloadState
{
    /// <summary>
    /// 当前报告摘要；是否已有数据见 <see cref="HasSummary"/>。
    /// </summary>
    public AccountReportSummary? Summary { get; set; }

    /// <summary>时间线条目；与 <see cref="Summary"/> 配对，缺失时为空数组而非 null。</summary>
    public IReadOnlyList<AccountReportTimelineItem> Timeline { get; set; } =
        Array.Empty<AccountReportTimelineItem>();

    /// <summary>是否已写入过摘要（调用方可用 <see cref="Set"/> 设入或 <see cref="Clear"/> 清空）。</summary>
    public bool HasSummary => Summary != null;

    /// <summary>写入本次刷新的摘要与时间线；空 <paramref name="timeline"/> 统一替换为 <see cref="Array.Empty{T}"/>，避免到处处理 null。</summary>
    public void Set(AccountReportSummary summary, IReadOnlyList<AccountReportTimelineItem>? timeline)
    {
        // Summary and timeline are always replaced together, so a timeline from an earlier refresh
        // never stays paired with a new summary.
        Summary = summary;
        Timeline = timeline ?? Array.Empty<AccountReportTimelineItem>();
    }

    /// <summary>恢复空态。</summary>
    public void Clear()
    {
        // Timeline returns to the empty array, not null, so Timeline is non-null after Set and
        // after Clear.
        Summary = null;
        Timeline = Array.Empty<AccountReportTimelineItem>();
    }
}
