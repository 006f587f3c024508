using System;
using System.Text.Json;

namespace Mivarel.Presentation;

/// <summary>
/// 差分升级 fallback marker 判定 Presentation 纯层：
/// delta 失败 marker 命中当前目标版本时跳过 delta，改用 full。
/// </summary>
public static class ProgramUpgradeDeltaFailurePresenter
{
    /// <summary>failure marker 文件名常量。</summary>
    public const string MarkerFileName = "update-failure.json";

    /// <summary>failure marker 中 <c>package_kind</c> 值：<c>"delta"</c>。</summary>
    public const string KindDelta = "delta";

    /// <summary>failure marker 中 <c>package_kind</c> 值：<c>"full"</c>（delta 失败后 fallback 至 full）。</summary>
    public const string KindFull = "full";

    /// <summary>
    /// 是否跳过 delta：
    /// marker 为空 / 空白 → <c>false</c>；
    /// targetVersion 为空 / 空白 → <c>true</c>；
    /// marker 为非法 JSON、root 非 object 或 <c>package_kind</c> 缺失 → <c>true</c>；
    /// <c>package_kind != "delta"</c>（大小写不敏感）→ <c>false</c>；
    /// <c>version</c> 缺失 → <c>true</c>；
    /// 否则 Trim 后 <c>version == targetVersion</c>（大小写敏感）→ <c>true</c>，不同版本 → <c>false</c>。
    /// </summary>
    public static bool ShouldSkipDelta(string? markerJson, string? targetVersion)
    {
        // No marker means no recorded failure, so delta stays allowed.
        if (string.IsNullOrWhiteSpace(markerJson))
            return false;
        // Without a target version a marker cannot be matched, so the safe choice is to skip
        // delta.
        if (string.IsNullOrWhiteSpace(targetVersion))
            return true;
        try
        {
            using var doc = JsonDocument.Parse(markerJson);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
                return true;
            var pkg = ReadString(root, "package_kind");
            // A marker lacking package_kind is treated as a delta failure of unknown scope, so
            // delta is skipped.
            if (string.IsNullOrWhiteSpace(pkg))
                return true;
            // A marker recording a failed full install says nothing about delta, so delta is still
            // allowed.
            if (!string.Equals(pkg.Trim(), KindDelta, StringComparison.OrdinalIgnoreCase))
                return false;
            var v = ReadString(root, "version");
            if (string.IsNullOrWhiteSpace(v))
                return true;
            // Only a marker for the same version (trimmed, case-sensitive) blocks delta; e.g.
            // marker "1.2.0" vs target "1.3.0" lets the newer delta be tried.
            return string.Equals(v.Trim(), targetVersion.Trim(), StringComparison.Ordinal);
        }
        catch (JsonException)
        {
            // Unreadable marker defaults to skipping delta, the opposite of the baseline check,
            // because full is the conservative path here.
            return true;
        }
    }

    private static string? ReadString(JsonElement root, string propertyName)
        => root.TryGetProperty(propertyName, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
}
