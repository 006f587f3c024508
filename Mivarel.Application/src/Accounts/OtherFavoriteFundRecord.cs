/*
 * Mutable entry for one fund in a favorites list, holding its code, display name, time added and
 * two free-text classification strings. The parameterless constructor leaves every string empty
 * rather than null.
 */
using System;

namespace Mivarel.Application.Accounts;

public sealed class OtherFavoriteFundRecord
{
    public string FundCode { get; set; } = "";
    public string FundName { get; set; } = "";
    public DateTime AddedAt { get; set; }
    public string InvestType { get; set; } = "";
    public string InvestStyle { get; set; } = "";

    public OtherFavoriteFundRecord()
    {
    }

    public OtherFavoriteFundRecord(string fundCode, string fundName, DateTime addedAt, string investType = "", string investStyle = "")
    {
        FundCode = fundCode;
        FundName = fundName;
        AddedAt = addedAt;
        InvestType = investType;
        InvestStyle = investStyle;
    }
}
