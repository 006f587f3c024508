using System;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 升级链路诊断日志 Presentation 纯层。
/// </summary>
public static class ProgramUpgradeDiagLogPresenter
{
    /// <summary>
    /// 拒绝 install 日志行模板：<c>sha256 missing kind={kind}; reject install</c>。
    /// </summary>
    public static string BuildSha256MissingLog(string packageKind)
        => string.Create(CultureInfo.InvariantCulture, $"sha256 missing kind={packageKind}; reject install");

    /// <summary>
    /// 下载 url 诊断日志：单行 <c>download kind={kind} url={primary}</c>；<c>fromUrl</c> 非空且与 <c>downloadUrl</c> 不等时追加 <c> (from={fromUrl})</c>。
    /// </summary>
    public static string BuildDownloadLog(string packageKind, string downloadUrl, string? fromUrl)
    {
        var primary = string.Create(CultureInfo.InvariantCulture, $"download kind={packageKind} url={downloadUrl}");
        // The from suffix is appended only when it adds information: a null, empty or identical
        // fromUrl leaves the single-field line, e.g. "download kind=delta url=A" vs "... url=A
        // (from=B)".
        if (string.IsNullOrEmpty(fromUrl) || string.Equals(downloadUrl, fromUrl, StringComparison.Ordinal))
            return primary;
        return primary + string.Create(CultureInfo.InvariantCulture, $" (from={fromUrl})");
    }

    /// <summary>
    /// 拒绝 install 日志行模板：<c>sha256 mismatch kind={kind} expect={expect} actual={actual} url={url}</c>。
    /// </summary>
    public static string BuildSha256MismatchLog(string packageKind, string expect, string actual, string url)
        => string.Create(CultureInfo.InvariantCulture, $"sha256 mismatch kind={packageKind} expect={expect} actual={actual} url={url}");
}
