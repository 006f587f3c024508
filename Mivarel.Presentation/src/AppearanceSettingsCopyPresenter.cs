/*
 * Provides the font-size and theme option labels for the appearance settings page, each looked up
 * by key through UiMessages.Get with a Chinese fallback string. The numbers in the font labels are
 * display text only and are not read here.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 外观设置页的字号与主题选项文案。
/// </summary>
public static class AppearanceSettingsCopyPresenter
{
    public static string FontStandard => UiMessages.Get(
        "AppearanceSettingsFontStandard", "标准 (1.1)");

    public static string FontLargeRecommended => UiMessages.Get(
        "AppearanceSettingsFontLargeRecommended", "大 (1.3) — 推荐");

    public static string FontExtraLarge => UiMessages.Get(
        "AppearanceSettingsFontExtraLarge", "特大 (1.5)");

    public static string ThemeDark => UiMessages.Get(
        "AppearanceSettingsThemeDark", "深色");

    public static string ThemeLight => UiMessages.Get(
        "AppearanceSettingsThemeLight", "浅色");
}
