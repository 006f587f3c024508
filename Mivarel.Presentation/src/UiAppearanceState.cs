using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 主界面外观状态：持有当前 Theme / 字体倍率，以 <see cref="Settings"/> 直接表达。
/// </summary>
public sealed class UiAppearanceState
{
    /// <summary>当前外观设置（含浅色/深色 + 字体倍率）。</summary>
    public UiAppearanceSettings Settings { get; set; } = UiAppearanceSettings.Default;

    /// <summary>当前主题模式。</summary>
    public UiThemeMode Theme => Settings.Theme;

    /// <summary>当前字体倍率。</summary>
    public UiFontScale FontScale => Settings.FontScale;

    /// <summary>以规范化后的设置替换当前状态。</summary>
    public void Replace(UiAppearanceSettings settings)
        => Settings = UiAppearanceSettings.Normalize(settings);

    /// <summary>重置为默认设置。</summary>
    public void Clear() => Settings = UiAppearanceSettings.Default;
}
