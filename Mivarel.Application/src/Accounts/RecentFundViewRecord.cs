/*
 * Records one viewed fund's code, name and view time.
 */
namespace Mivarel.Application.Accounts;

public sealed record RecentFundViewRecord(
    string FundCode,
    string FundName,
    System.DateTime ViewedAt);
