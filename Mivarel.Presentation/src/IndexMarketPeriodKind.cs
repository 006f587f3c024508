namespace Mivarel.Presentation;

/// <summary>指数图表周期：分时、日/周/月线与 N 分钟 K 线。</summary>
public enum IndexMarketPeriodKind
{
    Intraday,
    Daily,
    Weekly,
    Monthly,
    Min1,
    Min3,
    Min5,
    Min15,
    Min30,
    Min60,
    Min240
}
