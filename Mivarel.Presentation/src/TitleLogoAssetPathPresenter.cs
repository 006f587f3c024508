/*
 * Lists the title-bar logo's candidate paths under Assets, with the full-size file first and the
 * .512 variant second, and passes them in that order to
 * AssetRelativePathPresenter.ResolveFirstExisting.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 顶栏左侧 Logo PNG 候选路径：先 1024 母版，缺失 fallback 512。
/// </summary>
public static class TitleLogoAssetPathPresenter
{
    /// <summary>原码候选：<c>Assets\GalmeraLogoIconOnly.png</c>、<c>.512.png</c>。</summary>
    public static IReadOnlyList<string> RelativeCandidates { get; } =
    [
        global::System.IO.Path.Combine("Assets", "GalmeraLogoIconOnly.png"),
        global::System.IO.Path.Combine("Assets", "GalmeraLogoIconOnly.512.png"),
    ];

    /// <summary>
    /// The existence check and the optional full-path function are passed in, so the lookup can run
    /// against a stub instead of the file system. The result is nullable.
    /// </summary>
    public static string? ResolveFirstExisting(
        string baseDir,
        Func<string, bool> exists,
        Func<string, string>? getFullPath = null) =>
        AssetRelativePathPresenter.ResolveFirstExisting(
            baseDir,
            RelativeCandidates,
            exists,
            getFullPath);
}
