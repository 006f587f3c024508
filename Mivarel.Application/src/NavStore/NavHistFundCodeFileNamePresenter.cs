namespace Mivarel.Application.NavStore;

/// <summary>
/// 将用户输入的基金代码规范化为可用于 <c>sw_fund/{code}.bin</c> 拼接的形式：去首尾空白、校验字符集与长度。
/// HTTP 层仅做路由参数绑定与本类调用，禁止在 Controller 中重复业务正则。
/// </summary>
public static class NavHistFundCodeFileNamePresenter
{
    /// <summary>最小有效字符数（与现有「长度 1–8」校验一致）。</summary>
    public const int MinLength = 1;

    /// <summary>最大有效字符数。</summary>
    public const int MaxLength = 8;

    /// <summary>
    /// 尝试将 URL 解码后的 <paramref name="fundCode"/> 规范为文件名片段。
    /// </summary>
    /// <param name="fundCode">可能为 null、带首尾空白的输入。</param>
    /// <param name="normalized">成功时为去首尾空白后的代码（保留输入大小写）；失败时为空字符串。</param>
    /// <returns>若可安全用于拼接 <c>Path.Combine(baseDir, normalized + ".bin")</c> 则为 true；否则 false。</returns>
    public static bool TryNormalize(string? fundCode, out string normalized)
    {
        // Callers get an empty string on every failure path, never null.
        normalized = string.Empty;
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return false;
        }

        var trimmed = fundCode.Trim();
        if (trimmed.Length is < MinLength or > MaxLength)
        {
            return false;
        }

        // Reject dot-only names so the result can never point at the current or parent directory
        // when joined into a path.
        if (trimmed is "." or "..")
        {
            return false;
        }

        // Only ASCII letters and digits pass, which excludes separators, wildcards and non-ASCII
        // look-alikes; e.g. "51 0300" or "a/b" fails.
        foreach (var ch in trimmed)
        {
            if (!char.IsAsciiLetterOrDigit(ch))
            {
                return false;
            }
        }

        normalized = trimmed;
        return true;
    }
}
