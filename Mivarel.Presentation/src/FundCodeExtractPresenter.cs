/*
 * Finds the first standalone run of exactly six digits in a text. Seven-digit runs do not match,
 * and neither do digits glued to letters, CJK characters included.
 */
using System.Text.RegularExpressions;

namespace Mivarel.Presentation
{
    /// <summary>从一段文字中提取 <b>6 位</b>基金代码。</summary>
    public static class FundCodeExtractPresenter
    {
        private static readonly Regex SixDigit = new(@"\b(\d{6})\b", RegexOptions.Compiled);

        public static bool TryExtract(string text, out string code)
        {
            // Set before matching, so code is empty whenever false is returned.
            code = string.Empty;
            Match m = SixDigit.Match(text);
            if (!m.Success)
                return false;

            code = m.Groups[1].Value;
            return true;
        }
    }
}
