namespace Mivarel.Presentation;

/// <summary>基金评级列表列定义（快速筛选共用）。</summary>
public sealed record FundRatingColumnDefinition(
    string Header,
    FundRatingColumnKind Kind,
    double Width,
    FundRatingTextAlignment Alignment);
