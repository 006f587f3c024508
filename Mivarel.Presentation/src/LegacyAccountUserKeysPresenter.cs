namespace Mivarel.Presentation;

/// <summary>
/// Resolves legacy per-user directory keys (display username variants) without UI dependencies.
/// <para>
/// 在无 UI 依赖的情况下解析遗留按用户目录键（显示用户名变体）。
/// </para>
/// </summary>
public static class LegacyAccountUserKeysPresenter
{
    public static IReadOnlyList<string> ResolveKeys(string? username)
    {
        var name = string.IsNullOrWhiteSpace(username) ? string.Empty : username.Trim();
        if (name.Length == 0)
            return Array.Empty<string>();

        // "admin" in any case also maps to two extra legacy keys; the trimmed name stays first so
        // its folders are searched first.
        return name.Equals("admin", StringComparison.OrdinalIgnoreCase)
            ? new[] { name, "legacyuser1", "legacyuser2" }
            : new[] { name };
    }
}
