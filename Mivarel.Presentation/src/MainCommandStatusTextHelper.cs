/*
 * Builds the status-bar line for a menu, toolbar or main-board command by putting the matching
 * prefix before the trimmed text. It also builds the unsupported-entry message. Blank or null text
 * is replaced by UnknownCommand for prefixed lines and by DefaultUnsupportedEntry for unsupported
 * ones.
 */
namespace Mivarel.Presentation;

public static class MainCommandStatusTextHelper
{
    public static string BuildMenuStatus(string commandText) =>
        BuildPrefixedStatus(MainCommandStatusCopyPresenter.PrefixMenu, commandText);

    public static string BuildToolbarStatus(string commandText) =>
        BuildPrefixedStatus(MainCommandStatusCopyPresenter.PrefixToolbar, commandText);

    public static string BuildBoardStatus(string statusText) =>
        BuildPrefixedStatus(MainCommandStatusCopyPresenter.PrefixBoard, statusText);

    public static string BuildUnsupportedEntryStatus(string entryText) =>
        MainCommandStatusCopyPresenter.FormatUnsupported(
            string.IsNullOrWhiteSpace(entryText)
                ? MainCommandStatusCopyPresenter.DefaultUnsupportedEntry
                : entryText.Trim());

    private static string BuildPrefixedStatus(string prefix, string text)
    {
        // Example: with the default copy, BuildToolbarStatus("  ") gives 工具：未知命令.
        var body = string.IsNullOrWhiteSpace(text)
            ? MainCommandStatusCopyPresenter.UnknownCommand
            : text.Trim();
        return MainCommandStatusCopyPresenter.FormatPrefixed(prefix, body);
    }
}
