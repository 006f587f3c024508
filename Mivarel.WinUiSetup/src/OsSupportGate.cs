/*
 * Decides whether this Windows version may run the installer and builds the refusal text shown to
 * the user. TryCheck(out) reads the real OS version and an environment override, then passes both
 * to the injectable overload. That overload allows any major version above 10, or major 10 with a
 * build of at least MinimumBuild. Otherwise it fills blockerMessage using Describe.
 */
namespace Mivarel.WinUiSetup;

/// <summary>操作系统版本门禁。</summary>
internal static class OsSupportGate
{
    /// <summary>受支持的最低 Windows 10 内部 build（build 19041 = Windows 10 v2004）。</summary>
    public const int MinimumBuild = 19041;

    /// <summary>用于面向用户展示的最低支持版本名称。</summary>
    public const string MinimumText = "Windows 10 版本 2004（内部版本 19041）";

    /// <summary>
    /// Only "1" or "true" in any case, after trimming, count as a skip request; "yes" or "0" leave
    /// the gate active.
    /// </summary>
    private const string SkipEnvName = "ZENDAVIK_SETUP_SKIP_OS_CHECK";

    /// <summary>环境变量是否明确要求跳过门禁（仅用于开发/测试）。</summary>
    public static bool SkipRequested
    {
        get
        {
            var raw = Environment.GetEnvironmentVariable(SkipEnvName);
            if (string.IsNullOrWhiteSpace(raw))
            {
                return false;
            }
            var value = raw.Trim();
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static Version CurrentVersion => Environment.OSVersion.Version;

    /// <returns>若系统已达到受支持 Windows 10 或更新版本（build >= <see cref="MinimumBuild"/> 或主版本 > 10）返回 true。</returns>
    public static bool IsSupported(Version version)
    {
        ArgumentNullException.ThrowIfNull(version);
        // A major version above 10 passes whatever the build; 10.0.18363 fails because 18363 is
        // below 19041, and every major 6 version fails.
        if (version.Major > 10)
        {
            return true;
        }
        return version.Major == 10 && version.Build >= MinimumBuild;
    }

    /// <summary>把系统版本转成面向用户的可读描述；无法细分时退化为原始版本号。</summary>
    public static string Describe(Version version)
    {
        ArgumentNullException.ThrowIfNull(version);
        if (version.Major == 6 && version.Minor == 1)
        {
            return $"Windows 7（内部版本 {version.Build}）";
        }
        if (version.Major == 6 && version.Minor == 2)
        {
            return $"Windows 8（内部版本 {version.Build}）";
        }
        if (version.Major == 6 && version.Minor == 3)
        {
            return $"Windows 8.1（内部版本 {version.Build}）";
        }
        // Windows 11 still reports major 10, so builds from 22000 up are labeled Windows 11; this
        // test must come before the plain major 10 branch, which would otherwise catch them.
        if (version.Major == 10 && version.Build >= 22000)
        {
            return $"Windows 11（内部版本 {version.Build}）";
        }
        if (version.Major == 10)
        {
            return $"Windows 10（内部版本 {version.Build}）";
        }
        // Versions outside the named cases fall back to the raw numbers, so 5.1 becomes "Windows
        // 5.1" with its build.
        return $"Windows {version.Major}.{version.Minor}（内部版本 {version.Build}）";
    }

    /// <summary>
    /// 按环境变量与当前系统判定是否放行安装；被拦截时 <paramref name="blockerMessage"/>
    /// 给出可直接展示给用户的说明。
    /// </summary>
    public static bool TryCheck(out string blockerMessage)
    {
        return TryCheck(CurrentVersion, SkipRequested, out blockerMessage);
    }

    /// <summary>注入式重载：方便离线单元测试，业务代码请使用 <see cref="TryCheck(out string)"/>。</summary>
    public static bool TryCheck(Version current, bool skipRequested, out string blockerMessage)
    {
        ArgumentNullException.ThrowIfNull(current);
        // The skip flag is checked before the version, and on success blockerMessage is empty
        // rather than null.
        if (skipRequested || IsSupported(current))
        {
            blockerMessage = string.Empty;
            return true;
        }
        // The lines are joined with CRLF; the smoke path in Program replaces each CRLF with " | "
        // to log the message on one line.
        blockerMessage = "基金大师需要 " + MinimumText + " 或更高版本才能运行。" + "\r\n" +
            "\r\n" +
            "当前系统：" + Describe(current) + "\r\n" +
            "\r\n" +
            "安装程序会先从网络下载约 113 MB 的程序包，装完也打不开，所以先在这里停下。" + "\r\n" +
            "请把 Windows 升级到 10 版本 2004 或更高，再重新运行安装程序。" + "\r\n" +
            "\r\n" +
            "（如果这台机器确实已升级却被误判，可设置环境变量 ZENDAVIK_SETUP_SKIP_OS_CHECK=1 后重试。）";
        return false;
    }
}
