namespace Mivarel.Presentation;

/// <summary>
/// 盘面 Surface 文本/单元 LRU 缓存的稳定度量 key 归一（对齐 Web <c>_BoardPaintSurfaceSection.cshtml.cs</c> 的 <c>LayoutKeyFor</c> / <c>CellLayoutKeyFor</c>）。
/// 仅承载纯函数：字号微小浮动时复用同一 key、超出上限时的 LRU 驱逐策略等可单测行为，不触碰 SkPaint / ConcurrentDictionary 实例。
/// </summary>
public static class BoardPaintTextCacheMetricsPresenter
{
    /// <summary>字号差值阈值（DIP）：与 Web 侧 <c>Math.Abs(FontSize - fontSize) &lt; 0.01f</c> 判据一致。</summary>
    public const float FontSizeEpsilon = 0.01f;

    /// <summary>两段文本/单元 LRU 缓存的默认最大条数（代码侧与 Web 对齐：文本 2048、单元 2048）。</summary>
    public const int DefaultMaxLayouts = 2048;

    public static bool IsSameFontSize(float current, float next, float epsilon = FontSizeEpsilon)
        => Math.Abs(current - next) < epsilon;

    /// <summary>
    /// Width may be 0, but height is at least 1, so a layout never gets zero height.
    /// </summary>
    public static float ClampLayoutWidth(float width) => Math.Max(0f, width);
    public static float ClampLayoutHeight(float height) => Math.Max(1f, height);

    /// <summary>
    /// Widths are rounded to whole DIP and font sizes to tenths, so 12.04 and 12.0 share the key
    /// 120.
    /// </summary>
    public static int RoundWidthKey(float width) => (int)Math.Round(width);
    public static int FontSizeKeyTenths(float fontSize) => (int)Math.Round(fontSize * 10f);
    public static int AlignKey(int align) => align;
    /// <summary>
    /// The family is encoded as 1 for mono and 0 otherwise, so it is part of the key.
    /// </summary>
    public static int FamilyKey(bool useMono) => useMono ? 1 : 0;

    /// <summary>检查入队前若 <paramref name="currentCount"/> 已达上限则需先驱逐（LRU 尾部）。</summary>
    public static bool NeedsEvictBeforeInsert(int currentCount, int maxLayouts = DefaultMaxLayouts)
        => maxLayouts > 0 && currentCount >= maxLayouts;
}
