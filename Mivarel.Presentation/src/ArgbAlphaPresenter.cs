namespace Mivarel.Presentation;

/// <summary>
/// ARGB32 Alpha 字节替换，不改 RGB 分量。
/// </summary>
public static class ArgbAlphaPresenter
{
    /// <summary>
    /// 将 <paramref name="argb"/> 的 A 字节替换为 <paramref name="alpha"/>（布局：0xAARRGGBB）。
    /// </summary>
    public static uint ApplyAlpha(uint argb, byte alpha)
        => (argb & 0xFFFFFFu) | ((uint)alpha << 24);
}
