namespace Mivarel.Presentation;

/// <summary>
/// 分片计算：取基金代码末两位数字对 32 求余。
/// </summary>
public static class FundSpliceShardPresenter
{
    /// <summary>
    /// 由基金代码计算拼接分片 id：取末两位数字 <c>% 32</c>；
    /// 代码为空、不足 6 位或末两位无法解析时为 0。
    /// </summary>
    public static int GetShard(string fundCode)
    {
        // Any blank or shorter-than-six code maps to shard 0, the same as a code whose last two
        // digits are "00" or "32".
        if (string.IsNullOrWhiteSpace(fundCode) || fundCode.Length < 6)
        {
            return 0;
        }

        // Example: "000064" gives 64 % 32 = 0, and "510050" gives 50 % 32 = 18.
        if (int.TryParse(fundCode.Substring(fundCode.Length - 2), out var lastTwo))
        {
            return lastTwo % 32;
        }

        return 0;
    }
}
