namespace Mivarel.Presentation;

/// <summary>基金分析 Tab 表格行（平台无关）。</summary>
public sealed record FundDetailFundAnalysisLine(
    string Label,
    string Value,
    bool IsSigned,
    string? ValueBrushHex = null);
