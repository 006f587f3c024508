/*
 * Keeps an install-failed.json marker in an install directory, recording the failing stage, the
 * message, and an optional backup root and detail. Write creates the directory if needed and
 * replaces the marker through a temporary file. Clear deletes the marker and Exists reports
 * whether it is present. All three resolve the same full path through GetPath.
 */
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>满包安装失败标记。</summary>
public static class ProgramInstallFailureMarker
{
    public const string FileName = "install-failed.json";

    public static string GetPath(string installDir) => Path.Combine(Path.GetFullPath(installDir), FileName);

    public static void Clear(string installDir)
    {
        var p = GetPath(installDir);
        if (File.Exists(p))
        {
            File.Delete(p);
        }
    }

    /// <summary>失败时写入标记（先写临时文件再覆盖替换）。</summary>
    public static void Write(string installDir, string stage, string message, string? backupRoot = null, string? detail = null)
    {
        var root = Path.GetFullPath(installDir);
        Directory.CreateDirectory(root);
        // A null backupRoot or detail is serialized as JSON null rather than left out.
        var json = JsonSerializer.Serialize(new Dictionary<string, object?>
        {
            ["schema_version"] = 1,
            ["stage"] = stage,
            ["message"] = message,
            ["utc"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
            ["install_dir"] = root,
            ["backup_root"] = backupRoot,
            ["detail"] = detail,
        }, new JsonSerializerOptions { WriteIndented = true });
        var dest = GetPath(root);
        var tmp = dest + ".tmp";
        // The text goes to a ".tmp" file first and is then moved over the destination, so the
        // marker is only replaced after the full text has been written.
        File.WriteAllText(tmp, json, new System.Text.UTF8Encoding(false));
        File.Move(tmp, dest, overwrite: true);
    }

    public static bool Exists(string installDir) => File.Exists(GetPath(installDir));
}
