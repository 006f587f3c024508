/*
 * Declares lookups between fund codes and sector themes, tracked indexes and invest styles. It
 * offers per-fund membership tests, Try getters that return a fund's assigned id, and member code
 * lists for each theme or index.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 智能选基分类库：投资风格、跟踪指数与行业主题的归属查询。
/// 调用方传 null 时按名称关键词兜底。
/// </summary>
public interface IFundSmartPickClassificationLookup
{
    bool IsInSectorTheme(string fundCode, string sectorThemeId);

    bool IsInTrackedIndex(string fundCode, string trackedIndexId);

    IReadOnlyList<string> GetSectorThemeMemberCodes(string sectorThemeId);

    IReadOnlyList<string> GetTrackedIndexMemberCodes(string trackedIndexId);

    bool TryGetInvestStyleId(string fundCode, out string investStyleId);

    bool TryGetTrackedIndexId(string fundCode, out string trackedIndexId);

    bool TryGetSectorThemeId(string fundCode, out string sectorThemeId);
}
