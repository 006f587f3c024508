using System.Collections.Generic;

namespace Mivarel.Application.Market;

/// <summary>政策新闻快照。</summary>
public sealed record PolicyNewsSnapshot(
    bool Found,
    string AsOf,
    int Days,
    string Message,
    IReadOnlyList<PolicyNewsThemeHit> Themes,
    IReadOnlyList<PolicyNewsHeadline> Headlines);

/// <summary>政策新闻题材命中。</summary>
public sealed record PolicyNewsThemeHit(
    string Id,
    string Name,
    int HitCount,
    IReadOnlyList<string> SampleFunds,
    IReadOnlyList<string> BkHints);
