using System.Text.Json;

namespace Mivarel.Application.OfflinePack;

/// <summary>
/// 读取数据根下 <c>active.json</c> 的 <c>active_version</c>（当前启用的净值 bin 包版本指针）。
/// </summary>
public static class OfflinePackActiveVersionReader
{
    public const string ActiveFileName = "active.json";

    /// <summary>
    /// A missing file, bad JSON, a missing property or a blank or non-string value all give null.
    /// </summary>
    public static string? TryReadNavBinActive(string dataRoot)
    {
        if (string.IsNullOrWhiteSpace(dataRoot))
        {
            return null;
        }

        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataRoot, ActiveFileName)));
            return doc.RootElement.ValueKind == JsonValueKind.Object
                && doc.RootElement.TryGetProperty("active_version", out var value)
                && value.ValueKind == JsonValueKind.String
                && !string.IsNullOrWhiteSpace(value.GetString())
                    ? value.GetString()!.Trim()
                    : null;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
        {
            return null;
        }
    }
}
