/*
 * Names the JSON files kept for each account and builds their paths by joining each name onto the
 * given account directory, with every Resolve*Path helper delegating to ResolveUnderAccountDir.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 账号 JSON 仓共用的落盘文件名与路径拼接。
/// </summary>
public static class AppAccountJsonStorePresenter
{
    public const string RecentFundsFileName = "recent-funds.json";

    public const string FavoriteFundsFileName = "favorite-funds.json";

    public const string PreferencesFileName = "preferences.json";

    public const string UiAppearanceFileName = "ui-appearance.json";

    public static string ResolveUnderAccountDir(string accountDirectory, string fileName)
    {
        // A null directory becomes empty, so Path.Combine returns the bare file name, which is a
        // path relative to the current directory, instead of throwing.
        return Path.Combine(accountDirectory ?? string.Empty, fileName);
    }

    public static string ResolveRecentFundsPath(string accountDirectory)
        => ResolveUnderAccountDir(accountDirectory, RecentFundsFileName);

    public static string ResolveFavoriteFundsPath(string accountDirectory)
        => ResolveUnderAccountDir(accountDirectory, FavoriteFundsFileName);

    public static string ResolvePreferencesPath(string accountDirectory)
        => ResolveUnderAccountDir(accountDirectory, PreferencesFileName);

    public static string ResolveUiAppearancePath(string accountDirectory)
        => ResolveUnderAccountDir(accountDirectory, UiAppearanceFileName);
}
