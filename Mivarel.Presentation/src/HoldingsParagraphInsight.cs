namespace Mivarel.Presentation;

/// <summary>机构持仓结构化段落（漂移/转折/集中）：消除 ListView 展示与分享 HTML 的文本重复拼装。</summary>
public sealed record HoldingsParagraphInsight(
    HoldingsInsightKind Kind,
    string Text,
    double? FromPct = null,
    double? ToPct = null);
