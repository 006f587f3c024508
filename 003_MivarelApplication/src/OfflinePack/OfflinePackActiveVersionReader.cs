using System.Text.Json;

namespace Mivarel.Application.OfflinePack;

/// <summary>
/// 读取数据根下 active.json 的当前净值包版本（active_version）。
/// </summary>
public static class OfflinePackActiveVersionReader
{
    /// <summary>
    /// A blank root, a missing file, bad JSON, a missing property or a non-string value all give
    /// null; a blank version also gives null.
    /// </summary>
    public static string? TryReadNavBinActive(string dataRoot)
    {
        if (string.IsNullOrWhiteSpace(dataRoot))
        {
            return null;
        }

        try
        {
            var path = Path.Combine(dataRoot, "active.json");
            if (!File.Exists(path))
            {
                return null;
            }

            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            if (doc.RootElement.ValueKind != JsonValueKind.Object
                || !doc.RootElement.TryGetProperty("active_version", out var av)
                || av.ValueKind != JsonValueKind.String)
            {
                return null;
            }

            var version = av.GetString();
            return string.IsNullOrWhiteSpace(version) ? null : version.Trim();
        }
        catch
        {
            return null;
        }
    }
}
