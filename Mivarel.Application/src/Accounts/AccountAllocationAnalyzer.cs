/*
 * Turns an account's fund holdings, cash and other products into one allocation snapshot. Build
 * looks up each fund's risk profile by code and sums market value and min/max equity value per
 * risk bucket. It also tracks two cash-like totals, then expresses the sums as percentages of
 * total wealth rounded to two places. Non-fund products join the buckets with zero equity.
 * BuildConcentration ranks the same fund holdings for top-weight and HHI figures, and AddBucket
 * and Round2 are the shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Application.Accounts;

/// <summary>
/// 账户当前配置分析器：在全量基金持仓切片 + 基金风险画像基础上，
/// 按风险类别汇总市值与权益敞口，并给出安全现金占比与持仓集中度。
/// 所有金额按 2 位小数的半值向上取整（<see cref="MidpointRounding.AwayFromZero"/>）。
/// </summary>
public static class AccountAllocationAnalyzer
{
    /// <summary>
    /// 构建当前配置快照。<see cref="LegacyAccountOverviewStats"/> 为空时返回 null。
    /// 分母统一取「以现金计的财富总值」（现金余额 + 基金市值 + 其它理财产品市值），
    /// 已分类基金仓位=已分类基金市值/基金市值。
    /// </summary>
    public static AccountAllocationSnapshot? Build(
        LegacyAccountOverviewStats? stats,
        IReadOnlyDictionary<string, AccountRiskProfile> profiles,
        IReadOnlyList<LegacyOtherProductHolding>? otherProducts = null)
    {
        // A null stats yields null rather than an empty snapshot, so callers must handle both
        // outcomes.
        if (stats is null)
        {
            return null;
        }

        IReadOnlyList<LegacyOtherProductHolding> others = otherProducts ?? Array.Empty<LegacyOtherProductHolding>();
        // A null product list is treated as empty, so this sum is zero.
        decimal otherProductsValue = others.Sum(p => p.MarketValue);

        // 财富总值 = 现金 + 场内基金市值 + 理财/银投/保险市值：分母统一，三部分之和 ≈ 100%
        decimal totalWealth = Math.Max(0m, stats.TotalAsset + otherProductsValue);
        // Fund value is clamped at zero and later serves as the base for the classified ratio and
        // the concentration shares.
        decimal fundMv = Math.Max(0m, stats.FundMarketValue);

        decimal classifiedMv = 0m;
        decimal unknownMv = 0m;
        decimal minEquityMv = 0m;
        decimal maxEquityMv = 0m;

        // 现金 + 基金里的货币/债券部分 = 可以「不买任何股票资产」时持有的最安全部分
        decimal safeCash = Math.Max(0m, stats.CashBalance);
        // 现金 + 基金里非「纯股票」部分 + 非基金理财产品 = 可以「不冒股票风险」时减去的最大规模
        decimal exitableCash = safeCash;

        // Running per-bucket totals of market value and minimum/maximum equity value, filled only
        // through AddBucket.
        Dictionary<AccountRiskBucket, (decimal MarketValue, decimal EquityMin, decimal EquityMax)> buckets = new();

        foreach (LegacyAccountHoldingSlice holding in stats.Holdings)
        {
            // A missing profile, or a null dictionary, falls back to Unknown with an equity range
            // of 0 to 1, so the slice still lands in a bucket at its widest possible equity range.
            AccountRiskProfile profile = profiles is not null && profiles.TryGetValue(holding.FundCode, out AccountRiskProfile found)
                ? found
                : new AccountRiskProfile(AccountRiskBucket.Unknown, 0m, 1m, "missing-profile");

            decimal mv = Math.Max(0m, holding.MarketValue);
            if (profile.IsClassified)
            {
                classifiedMv += mv;
            }
            else
            {
                unknownMv += mv;
            }

            decimal sliceMin = mv * profile.EquityMinRatio;
            decimal sliceMax = mv * profile.EquityMaxRatio;
            // Only classified funds count toward the account-level equity bounds, while unknown
            // funds still add their slice range to their own bucket on the next line.
            if (profile.IsClassified)
            {
                minEquityMv += sliceMin;
                maxEquityMv += sliceMax;
            }
            AddBucket(buckets, profile.Bucket, mv, sliceMin, sliceMax);

            // 现金+安全部分：货币/债券/保本 + 被压到下限以下的权益部分；风险部分 = 股票/可转债/QDII
            switch (profile.Bucket)
            {
                case AccountRiskBucket.Money:
                case AccountRiskBucket.PureBond:
                case AccountRiskBucket.BondPlus:
                case AccountRiskBucket.Hybrid:
                    // Example: mv 100 with EquityMin 0.1 and EquityMax 0.3 adds 70 to safeCash
                    // (certainly non-equity) and 90 to exitableCash (non-equity at best); buckets
                    // not listed here add to neither.
                    safeCash += mv * (1m - profile.EquityMaxRatio);
                    exitableCash += mv * (1m - profile.EquityMinRatio);
                    break;
            }
        }

        // 理财产品/银行投连/保险投资：归入资产类别（存款现金等价 / 商品黄金类 / 非标杂项），计入财富总值
        foreach (LegacyOtherProductHolding product in others)
        {
            decimal mv = Math.Max(0m, product.MarketValue);
            AccountRiskBucket bucket;
            switch (product.Kind)
            {
                case OtherProductKind.Deposit:
                    bucket = AccountRiskBucket.Money;
                    safeCash += mv;   // 存款 = 现金等价物 → 安全可备
                    exitableCash += mv;   // 存款=现金等价物，可以随时退出为现金
                    break;
                case OtherProductKind.PaperGold:
                case OtherProductKind.CrudeOil:
                case OtherProductKind.Insurance:
                    // Paper gold and crude oil map to Commodity and insurance maps to Other, and
                    // none of them adds to either cash measure.
                    bucket = product.Kind != OtherProductKind.Insurance
                        ? AccountRiskBucket.Commodity
                        : AccountRiskBucket.Other;
                    break;
                // Any other product kind goes to Unknown.
                default:
                    bucket = AccountRiskBucket.Unknown;
                    break;
            }
            AddBucket(buckets, bucket, mv, 0m, 0m);
        }

        // 以财富总值为分母统一：现金占比 + 股基(含可转债) + 债基 + 其它 + 非基金理财 = 100%
        decimal denom = totalWealth > 0m ? totalWealth : 1m;
        // Classified share of fund value, which reports 100 when there is no fund value; for
        // example, classified 300 out of 400 gives 75.
        decimal equityFundRatio = fundMv > 0m ? (classifiedMv * 100m) / fundMv : 100m;
        // Buckets are listed largest market value first, and each percentage uses the total-wealth
        // base.
        AccountRiskBucketExposure[] ordered = buckets
            .Select(p => new AccountRiskBucketExposure(
                p.Key,
                Round2(p.Value.MarketValue),
                Round2((p.Value.MarketValue * 100m) / denom),
                Round2((p.Value.EquityMin * 100m) / denom),
                Round2((p.Value.EquityMax * 100m) / denom)))
            .OrderByDescending(e => e.MarketValue)
            .ToArray();

        return new AccountAllocationSnapshot(
            Round2(totalWealth),
            Round2(stats.CashBalance),
            Round2(fundMv),
            Round2(otherProductsValue),
            Round2(classifiedMv),
            Round2(unknownMv),
            Round2((minEquityMv * 100m) / denom),
            Round2((maxEquityMv * 100m) / denom),
            Round2((safeCash * 100m) / denom),
            Round2((exitableCash * 100m) / denom),
            Round2(equityFundRatio),
            ordered,
            BuildConcentration(stats.Holdings, totalWealth, fundMv));
    }

    private static AccountConcentrationSnapshot BuildConcentration(
        IReadOnlyList<LegacyAccountHoldingSlice> holdings,
        decimal totalWealth,
        decimal fundMv)
    {
        // Empty holdings give an empty code, zero figures and a count of zero, which also keeps
        // sorted[0] from being read on an empty array.
        if (holdings.Count == 0)
        {
            return new AccountConcentrationSnapshot(string.Empty, 0m, 0m, 0m, 0m, 0);
        }

        LegacyAccountHoldingSlice[] sorted = holdings.OrderByDescending(h => h.MarketValue).ToArray();
        decimal denom = totalWealth > 0m ? totalWealth : 1m;
        decimal fundDenom = fundMv > 0m ? fundMv : 1m;
        // The top holding is weighed against total wealth, while the top-five sum and the HHI use
        // fund value, so the two percentages have different bases.
        decimal topHoldingWeightPercent = (sorted[0].MarketValue * 100m) / denom;
        decimal top5WeightPercent = sorted.Take(5).Sum(h => h.MarketValue) * 100m / fundDenom;
        // HHI sums squared fund-value shares: holdings of 60 and 40 out of 100 give 0.36 + 0.16 =
        // 0.52 and an effective count of 1 / 0.52 ≈ 1.92.
        decimal hhi = sorted.Sum(h => { decimal share = h.MarketValue / fundDenom; return share * share; });
        decimal effectiveHoldingCount = hhi > 0m ? 1m / hhi : 0m;
        return new AccountConcentrationSnapshot(
            sorted[0].FundCode,
            Round2(topHoldingWeightPercent),
            Round2(top5WeightPercent),
            Round2(hhi),
            Round2(effectiveHoldingCount),
            holdings.Count);
    }

    private static void AddBucket(Dictionary<AccountRiskBucket, (decimal MarketValue, decimal EquityMin, decimal EquityMax)> buckets, AccountRiskBucket bucket, decimal mv, decimal eqMin, decimal eqMax)
    {
        // A missing key leaves current as the default tuple of zeros, so the first add for a
        // bucket starts from zero.
        buckets.TryGetValue(bucket, out var current);
        buckets[bucket] = (current.MarketValue + mv, current.EquityMin + eqMin, current.EquityMax + eqMax);
    }

    private static decimal Round2(decimal v)
    {
        // Midpoints round away from zero, so 2.345 becomes 2.35 and -2.345 becomes -2.35.
        return Math.Round(v, 2, MidpointRounding.AwayFromZero);
    }
}
