/*
 * Converts ClientRiskTolerance to and from text keys, so Parse(ToKey(x)) returns any defined value
 * x, and Unspecified maps to and from the empty string.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 风险类型的稳定文本键：即枚举名（Conservative / Balanced / Aggressive）；未设置为空串。
/// </summary>
public static class RiskToleranceKeys
{
    /// <summary>解析风险类型键（忽略大小写与首尾空白）；空白或未知文本为 Unspecified。</summary>
    public static ClientRiskTolerance Parse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return ClientRiskTolerance.Unspecified;
        }

        // TryParse also accepts numeric text, so "99" parses; IsDefined then turns such undefined
        // values into Unspecified.
        return Enum.TryParse<ClientRiskTolerance>(text.Trim(), ignoreCase: true, out var risk)
               && Enum.IsDefined(risk)
            ? risk
            : ClientRiskTolerance.Unspecified;
    }

    /// <summary>风险类型对应的稳定键；Unspecified 为空串。</summary>
    public static string ToKey(ClientRiskTolerance risk)
        => risk == ClientRiskTolerance.Unspecified || !Enum.IsDefined(risk) ? string.Empty : risk.ToString();
}
