namespace Mivarel.Presentation;

/// <param name="Code">接口代码，如 000001</param>
/// <param name="DisplayName">展示名，如 上证指数</param>
public sealed record IndexMarketEntry(
    string Code,
    string DisplayName,
    IndexMarketCategory Category = IndexMarketCategory.AShare,
    int SortOrder = 0,
    IndexMarketListSection ListSection = IndexMarketListSection.AShareBroad);
