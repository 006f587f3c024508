namespace Mivarel.Presentation;

/// <summary>浏览分类顶栏 Tab（全部 / A股 / 港股 …）。</summary>
public readonly record struct IndexMarketBrowseCategoryTab(string Key, string DisplayText);
