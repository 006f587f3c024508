/*
 * Finds the publish root in a fixed order. A non-blank configured path wins first, then a publish
 * folder under baseDirectory, then one under parentDirectory. The two folder candidates are
 * accepted only if isPublishRoot approves them, and an empty string means no root was found.
 */
namespace Mivarel.Presentation;

public static class NavPublishRootPresenter
{
    public const string PublishFolderName = "publish";
    public const string LatestJsonFileName = "latest.json";

    /// <summary>
    /// 解析发布根目录：配置路径优先，其次为基目录与上级目录下的 publish 文件夹。
    /// </summary>
    public static string Resolve(
        string? configuredPath,
        string? baseDirectory,
        string? parentDirectory,
        Func<string, bool> isPublishRoot)
    {
        ArgumentNullException.ThrowIfNull(isPublishRoot);

        // The configured path is only trimmed: it is neither checked with isPublishRoot nor made
        // absolute.
        if (!string.IsNullOrWhiteSpace(configuredPath))
            return configuredPath.Trim();

        if (string.IsNullOrWhiteSpace(baseDirectory))
            return string.Empty;

        var sibling = Path.Combine(baseDirectory, PublishFolderName);
        if (isPublishRoot(sibling))
            return Path.GetFullPath(sibling);

        if (!string.IsNullOrWhiteSpace(parentDirectory))
        {
            var parentPub = Path.Combine(parentDirectory, PublishFolderName);
            if (isPublishRoot(parentPub))
                return Path.GetFullPath(parentPub);
        }

        return string.Empty;
    }

    /// <summary>
    /// With a null or empty root this returns just latest.json, which is relative to the current
    /// directory.
    /// </summary>
    public static string ResolveLatestJsonPath(string? publishRoot)
        => Path.Combine(publishRoot ?? string.Empty, LatestJsonFileName);
}
