namespace Mivarel.Presentation;

/// <summary>
/// 进程级布尔环境键的文本语义。
/// </summary>
public static class AppEnvFlagPresenter
{
    /// <summary>
    /// ZENDAVIK_UI_DIAG 这种「诊断默认开」的开关。
    /// 规则：
    /// 1) null / 空白 → 等价于未显式写入 → default true；
    /// 2) 仅非真文本 "0" / "false" / "off" / "no"（ASCII 大小写不敏感）→ false；
    /// 3) 其余任意文本（含 "1" / "true" / "on" / "yes" / "未知值"）→ true。
    /// </summary>
    public static bool IsEnabledDefaultTrue(string? raw)
    {
        // Null and whitespace count as unset and give the default of true.
        var normalized = (raw ?? string.Empty).Trim();
        if (normalized.Length == 0)
        {
            return true;
        }

        // "0" is compared exactly, the words ignore ASCII case; anything else, including typos,
        // leaves the switch on.
        return !normalized.Equals("0", StringComparison.Ordinal)
               && !normalized.Equals("false", StringComparison.OrdinalIgnoreCase)
               && !normalized.Equals("off", StringComparison.OrdinalIgnoreCase)
               && !normalized.Equals("no", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>通用 truthy：1 / true / yes / on（ASCII 大小写不敏感）。</summary>
    public static bool IsTruthy(string? raw)
    {
        // Unlike IsEnabledDefaultTrue, an unset or unknown value is false here.
        var normalized = (raw ?? string.Empty).Trim().ToLowerInvariant();
        return normalized is "1" or "true" or "on" or "yes";
    }
}
