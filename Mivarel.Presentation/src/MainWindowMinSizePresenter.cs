namespace Mivarel.Presentation;

/// <summary>MainWindow 最小尺寸常量与判定（唯一 MinWidth / MinHeight 定义点）。</summary>
public static class MainWindowMinSizePresenter
{
    /// <summary>固定列宽合计（逻辑像素）。</summary>
    public const double FixedColumnsWidth = 368d;

    /// <summary>窗口 chrome、滚动条与布局呼吸留白的合计估算（逻辑像素）。</summary>
    public const double ChromeAndScrollReserveWidth = 592d;

    /// <summary>
    /// 主窗口最小宽度（固定列宽 + chrome 留白，逻辑像素）。
    /// </summary>
    public const double MinWidth = 960d;

    /// <summary>工具栏两行 + 主内容区 + 不遮滚动区的合计估算（逻辑像素）。</summary>
    public const double MinHeight = 640d;

    /// <summary>
    /// 当前尺寸是否低于 MinWidth / MinHeight（含 0.5 像素容差）。
    /// </summary>
    public static bool IsBelowMinimum(double width, double height) =>
        width + 0.5 < MinWidth || height + 0.5 < MinHeight;
}
