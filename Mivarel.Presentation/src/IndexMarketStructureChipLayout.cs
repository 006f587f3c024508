namespace Mivarel.Presentation;

/// <summary>
/// 结构 chip 纯几何（位置、尺寸、安全右边界、最大宽度）。
/// </summary>
public readonly record struct IndexMarketStructureChipLayout(
    bool Visible,
    double Left,
    double Top,
    double Width,
    double Height,
    double SafeRight,
    double MaxChipWidth);
