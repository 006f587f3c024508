/*
 * Trims incoming fund codes and rejects blank ones, and hands six-digit normalization on to
 * FundCodeText unchanged.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation
{
    /// <summary>
    /// 列表/自选进入<b>桌面产品层</b>时的基金代码归一化：先去除首尾空白，
    /// 再交由 <see cref="FundCodeText.NormalizeSixDigit"/> 同一套规则处理。
    /// </summary>
    public static class FundCodeNormalizer
    {
        /// <summary>去除首尾空白；结果为空时返回 false。</summary>
        public static bool TryNormalize(string? code, out string normalizedCode)
        {
            // Null becomes an empty string, so on a false return normalizedCode is "" rather than
            // null. TryNormalize itself neither pads the code nor checks its digits.
            normalizedCode = (code ?? string.Empty).Trim();
            if (string.IsNullOrWhiteSpace(normalizedCode))
                return false;
            return true;
        }

        /// <summary>委托应用层 <see cref="FundCodeText.NormalizeSixDigit"/>。</summary>
        public static string NormalizeSixDigit(string code) => FundCodeText.NormalizeSixDigit(code);
    }
}
