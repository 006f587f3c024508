/*
 * Declares UI appearance types: font scale levels, tray menu navigation targets, loading and
 * saving appearance settings, and looking up localized messages with a fallback.
 */
namespace Mivarel.Application.Ui;

public enum UiFontScale
{
    Standard,
    Large,
    ExtraLarge,
}

/// <summary>系统托盘菜单导航目标。</summary>
public enum SystemTrayNavTarget
{
    PublicNav,
    CollectiveNav,
    PrivateNav,
    GuZhi,
}

public interface IUiAppearanceStore
{
    Task<UiAppearanceSettings> LoadAsync(CancellationToken cancellationToken);

    Task SaveAsync(UiAppearanceSettings settings, CancellationToken cancellationToken);
}

public interface IUiMessageLocalizer
{
    string Get(string key, string fallback);
}
