/*
 * Fund risk categories with fixed numeric values; the trailing aliases reuse those values, so each
 * alias compares equal to its original member.
 */
namespace Mivarel.Application.Accounts;

public enum AccountRiskBucket
{
    Money = 0,
    PureBond = 1,
    BondPlus = 2,
    Hybrid = 3,
    Equity = 4,
    Commodity = 5,
    Qdii = 6,
    Reits = 7,
    Other = 8,
    Unknown = 9,
    FundOfFunds = 10,
    // 同值别名（表现层用词）。
    Mixed = Hybrid,
    BondLike = PureBond,
    MoneyLike = Money,
    QDII = Qdii,
    REITs = Reits,
}
