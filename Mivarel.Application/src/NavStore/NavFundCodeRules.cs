/*
 * Trims a fund code and cuts it at any slash, then sends all-digit codes of up to six characters
 * to FundCodeText.NormalizeSixDigit.
 */
using System;
using System.Linq;

namespace Mivarel.Application.NavStore;

public static class NavFundCodeRules
{
    public static string NormalizeFundCode(string fundCode)
    {
        var code = (fundCode ?? string.Empty).Trim();
        // Null or blank input returns an empty string.
        if (code.Length == 0)
        {
            return string.Empty;
        }

        // " 110011/A " becomes "110011" before the digit check.
        var slashIndex = code.IndexOf('/');
        if (slashIndex >= 0)
        {
            code = code[..slashIndex].Trim();
            if (code.Length == 0)
            {
                return string.Empty;
            }
        }

        if (code.Length <= 6 && code.All(char.IsDigit))
        {
            return Funds.FundCodeText.NormalizeSixDigit(code);
        }

        // Codes longer than six characters or containing non-digits come back trimmed but
        // otherwise unchanged.
        return code;
    }
}
