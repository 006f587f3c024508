namespace Mivarel.Application.Funds;

/// <summary>
/// 基金类型展示：详情/对比的 <c>InvestType</c> 可能是业绩板块名（契约型开放式、ETF联接），需与 <c>StandardInvestType</c> 合并为统一中文大类。
/// </summary>
public static class FundInvestTypeDisplayResolver
{
    public const string Unclassified = "未分类";
    public const string ContractOpenEnded = "契约型开放式";
    public const string BrokerCollective = "集合理财";
    public const string MivarelLink = "ETF联接";
    public const string IndexType = "指数型";

    public static string ResolveDisplayInvestType(string? investType, string? investStyle)
    {
        var fromMain = NormalizeOrNull(investType);
        var fromStyle = NormalizeOrNull(investStyle);
        // A blank or board-level main type (for example "MIVAREL" or "契约型开放式") is replaced by the
        // style value when one exists. For example, ("MIVAREL", " 指数型 ") gives "指数型".
        if (ShouldPreferBoardMainType(fromMain) && !string.IsNullOrWhiteSpace(fromStyle))
        {
            return fromStyle;
        }

        // Fallback order is trimmed main type, then trimmed style, then an empty string, so the
        // result is never null.
        return fromMain ?? fromStyle ?? string.Empty;
    }

    public static bool ShouldPreferBoardMainType(string? investType)
    {
        if (string.IsNullOrWhiteSpace(investType))
        {
            return true;
        }

        // Matching is exact and case-sensitive. An untrimmed value such as " MIVAREL" returns false.
        return investType == Unclassified
            || investType == ContractOpenEnded
            || investType == BrokerCollective
            || investType == "MIVAREL"
            || investType == "LOF"
            || investType == MivarelLink
            || investType == IndexType;
    }

    private static string? NormalizeOrNull(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}
