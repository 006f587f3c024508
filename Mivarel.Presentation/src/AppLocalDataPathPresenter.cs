/*
 * Builds local data paths and chooses the NAV data root between a per-user folder under
 * localAppData and a data folder next to the app. ResolveNavDataRoot builds the per-user side with
 * CombineUnder and tests both sides for active.json through IsUsableNavDataRoot. Because the
 * existence check is supplied by the caller, the choice can be driven by any predicate.
 */
using Mivarel.Application.Diagnostics;

namespace Mivarel.Presentation;

/// <summary>
/// 本机数据落盘路径拼接与根目录选择。
/// </summary>
public static class AppLocalDataPathPresenter
{
    /// <summary>按 Path.Combine 语义在根目录之下依序合并一段或多段目录名（不校验目录是否存在）。</summary>
    public static string CombineUnder(string root, params string[] segments)
    {
        ArgumentNullException.ThrowIfNull(segments);
        if (string.IsNullOrWhiteSpace(root))
        {
            // A blank root throws instead of letting Path.Combine build a relative path from the
            // segments alone.
            throw new ArgumentException("root 不能为空", nameof(root));
        }

        if (segments.Length == 0)
        {
            return root;
        }

        // Root is placed first so that Path.Combine receives a single array; under Path.Combine
        // rules, a rooted segment still discards everything before it.
        var parts = new string[segments.Length + 1];
        parts[0] = root;
        Array.Copy(segments, 0, parts, 1, segments.Length);
        return Path.Combine(parts);
    }

    /// <summary>
    /// NAV 数据根为 %LocalAppData%\MIVAREL88\data 与 exe 同目录 data 二者中择一：<br />
    /// - LocalAppData 侧含有效 active.json 则选它；<br />
    /// - 否则 baseDirectory 非空时选 exe 同目录 data，再否则回退 LocalAppData 路径。
    /// </summary>
    /// <param name="baseDirectory">应用输出目录，其下的 data 为候选。</param>
    /// <param name="localAppData">用户 LocalApplicationData。</param>
    /// <param name="fileExists">检查某路径下是否存在 active.json。</param>
    /// <param name="onBothUsable">仅当两侧含有效 active.json 且将采用 LocalAppData 时调用（例如记诊断）。</param>
    public static string ResolveNavDataRoot(
        string baseDirectory,
        string localAppData,
        Func<string, bool> fileExists,
        Action<string, string>? onBothUsable = null)
    {
        ArgumentNullException.ThrowIfNull(fileExists);
        // localAppData goes through CombineUnder, so a blank value throws ArgumentException here,
        // before any check runs.
        var localData = CombineUnder(localAppData, "MIVAREL88", "data");
        var localUsable = IsUsableNavDataRoot(localData, fileExists);

        string? adjacentData = null;
        if (!string.IsNullOrWhiteSpace(baseDirectory))
        {
            adjacentData = Path.Combine(baseDirectory, "data");
        }

        var adjacentUsable = adjacentData is not null && IsUsableNavDataRoot(adjacentData, fileExists);

        if (localUsable && adjacentUsable)
        {
            // Fires only when both sides hold active.json; the per-user folder then wins below.
            onBothUsable?.Invoke(localData, adjacentData!);
        }

        if (localUsable)
        {
            return localData;
        }

        // When the per-user side lacks active.json, a non-blank baseDirectory selects its data
        // folder even if that folder lacks active.json too. The unusable per-user path comes back
        // only when baseDirectory is blank.
        if (adjacentData is not null)
        {
            return adjacentData;
        }

        return localData;
    }

    /// <summary>dataRoot 下存在 active.json 时视为可用。</summary>
    public static bool IsUsableNavDataRoot(string dataRoot, Func<string, bool> fileExists)
    {
        ArgumentNullException.ThrowIfNull(fileExists);

        if (string.IsNullOrWhiteSpace(dataRoot))
        {
            return false;
        }

        // GetFullPath can throw on malformed paths and the injected predicate may throw; either
        // failure reports the root as unusable.
        try
        {
            var full = Path.GetFullPath(dataRoot);
            return fileExists(Path.Combine(full, "active.json"));
        }
        catch
        {
            return false;
        }
    }
}
