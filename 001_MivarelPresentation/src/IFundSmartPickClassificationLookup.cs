namespace Mivarel.Presentation;

/// <summary>
/// 基金分类库查询（风格 / 跟踪指数 / 主题）；由调用方构建并可选传入，缺省时按名称关键词兜底。
/// </summary>
public interface IFundSmartPickClassificationLookup
{
    bool IsInSectorTheme(string fundCode, string sectorThemeId);

    bool IsInTrackedIndex(string fundCode, string trackedIndexId);

    IReadOnlyList<string> GetSectorThemeMemberCodes(string sectorThemeId);

    IReadOnlyList<string> GetTrackedIndexMemberCodes(string trackedIndexId);

    bool TryGetInvestStyleId(string fundCode, out string investStyleId);
}
