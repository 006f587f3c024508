namespace Mivarel.Presentation;

/// <summary>
/// 网络健康态 → Segoe Fluent Icons rune（E701/E7BA/E72C/F384）。
/// 字节串常量仅本类出处（UI chips 等若重建须复用）。
/// </summary>
public static class StatusBarNetworkHealthGlyphPresenter
{
    /// <summary>
    /// These codepoints are private-use glyphs that only render in the Segoe Fluent Icons font.
    /// </summary>
    public const string Online = "\uE701";
    public const string Degraded = "\uE7BA";
    /// <summary>
    /// Offline glyph uses the full-WAN icon (F384), not <c>DisconnectDrive</c> (E88E),
    /// so the "disconnected" signal stays visually distinct from the "online" glyph.
    /// </summary>
    public const string Offline = "\uF384";
    public const string Reconnecting = "\uE72C";

    /// <summary>
    /// Any state not listed, including an unknown or undefined value, shows the offline glyph.
    /// </summary>
    public static string Resolve(StatusBarNetworkHealthState state) => state switch
    {
        StatusBarNetworkHealthState.Online => Online,
        StatusBarNetworkHealthState.Degraded => Degraded,
        StatusBarNetworkHealthState.Reconnecting => Reconnecting,
        _ => Offline,
    };
}
