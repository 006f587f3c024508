using System.Collections.Generic;

namespace Mivarel.Application.Market;

/// <summary>
/// 策略大脑「当天资讯」一行。
/// </summary>
public sealed record PolicyNewsHeadline(
    long Id,
    string Provider,
    string Title,
    string PublishedAt,
    IReadOnlyList<string> Themes);
