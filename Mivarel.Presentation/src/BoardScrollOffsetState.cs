namespace Mivarel.Presentation;

/// <summary>
/// 盘面滚动偏移的「按 section 记忆」：切 Tab 时把离开的分区冻住、回到该分区时回灌，
/// 从而让热寻址列（最新 / 谷值 / 资金）各自保留竖向位置（对齐 Web <c>BoardScrollSectionState</c>）。
/// 纯状态载体：不碰 UI。
/// </summary>
public sealed class BoardScrollOffsetState
{
    public double Latest { get; set; }
    public double Money { get; set; }
    public double Guzhi { get; set; }

    /// <summary>
    /// Zero means the top of each section, so sections open at the top after a clear.
    /// </summary>
    public void Clear()
    {
        Latest = 0;
        Money = 0;
        Guzhi = 0;
    }
}
