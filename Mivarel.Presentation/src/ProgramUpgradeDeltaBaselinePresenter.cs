using System;
using System.Text.Json;

namespace Mivarel.Presentation;

/// <summary>
/// 差分升级基线判定 Presentation 纯层：
/// 只判断 manifest JSON 是否可作为 delta baseline，不触碰文件 IO 或 HTTP。
/// </summary>
public static class ProgramUpgradeDeltaBaselinePresenter
{
    /// <summary>sidecar 文件名常量。</summary>
    public const string BaselineFileName = "program_manifest.json";

    /// <summary>package_kind 中 <c>full</c>。</summary>
    public const string KindFull = "full";

    /// <summary>package_kind 中 <c>delta</c>。</summary>
    public const string KindDelta = "delta";

    /// <summary>
    /// 返回 <paramref name="baselineManifestJson"/> 是否满足 delta baseline 条件：
    /// ① JSON 与 <paramref name="expectedVersion"/> 均非空白；
    /// ② JSON root 为 object；
    /// ③ root.version（Trim 后）== <paramref name="expectedVersion"/>（Trim 后，大小写敏感）；
    /// ④ 若 root.package_kind 非空，则必须 <c>!= "delta"</c>（不允许 delta 基于 delta）。
    /// 解析失败按"不可用"处理。
    /// </summary>
    public static bool IsDeltaBaselineUsable(string? baselineManifestJson, string? expectedVersion)
    {
        // Whitespace-only input is rejected before parsing, so an empty sidecar or unknown
        // expected version never counts as a usable baseline.
        if (string.IsNullOrWhiteSpace(baselineManifestJson) || string.IsNullOrWhiteSpace(expectedVersion))
            return false;
        try
        {
            using var doc = JsonDocument.Parse(baselineManifestJson);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
                return false;
            var ver = ReadString(root, "version");
            // Version comparison trims both sides but stays case-sensitive; a missing or
            // non-string version yields null and fails the match.
            if (!string.Equals(ver?.Trim(), expectedVersion.Trim(), StringComparison.Ordinal))
                return false;
            var pkg = ReadString(root, "package_kind");
            // A package_kind of "delta" in any casing disqualifies the baseline, so deltas never
            // chain on deltas; absent or other kinds pass.
            if (!string.IsNullOrWhiteSpace(pkg) && string.Equals(pkg.Trim(), KindDelta, StringComparison.OrdinalIgnoreCase))
                return false;
            return true;
        }
        catch (JsonException)
        {
            // Only JsonException is caught; malformed JSON means "not usable" and the caller falls
            // back to a full package.
            return false;
        }
    }

    private static string? ReadString(JsonElement root, string propertyName)
        => root.TryGetProperty(propertyName, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
}
