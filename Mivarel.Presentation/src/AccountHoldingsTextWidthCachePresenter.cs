namespace Mivarel.Presentation;

/// <summary>
/// 与 WinForms <c>AccountPage.HoldingsGrid.cs::_holdingsTextWidthCache</c> 公开化
/// 的「缓存字典上限决策」纯函数：在加入新项前判断是否需要先清空。
/// 行宽度缓存（<see cref="string"/> 文本 + 列 id → 像素宽）的本层入口。
/// </summary>
public static class AccountHoldingsTextWidthCachePresenter
{
    /// <summary>默认字典上限（4096 项）。</summary>
    public const int MaxEntries = 4096;

    /// <summary>要求在加入新项前先清空字典（<paramref name="currentCount"/> &gt;= <paramref name="maxEntries"/>）。</summary>
    public static bool ShouldClearBeforeAdd(int currentCount, int maxEntries = MaxEntries)
        => currentCount >= maxEntries && maxEntries > 0;

    /// <summary>
    /// 解析字典最大项数；未指定或非正值时回退 <see cref="MaxEntries"/>。
    /// </summary>
    public static int ResolveMaxEntries(int? overrideMax = null)
        => overrideMax is { } v && v > 0 ? v : MaxEntries;
}
