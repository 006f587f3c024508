/*
 * Normalizes fund codes: blank input yields empty text; other input is trimmed and left-padded
 * with zeros to six characters.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// 基金代码文本归一化工具。
/// </summary>
public static class FundCodeText
{
    /// <summary>
    /// 将基金代码规范化为 6 位文本。
    /// </summary>
    public static string NormalizeSixDigit(string? code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return string.Empty;
        }

        // " 1234 " becomes "001234"; longer codes are not truncated.
        return code.Trim().PadLeft(6, '0');
    }
}
