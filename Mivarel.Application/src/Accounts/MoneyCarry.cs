using System.Text.Json.Serialization;

namespace Mivarel.Application.Accounts;

/// <summary>
/// 货基天天分红份额投影所需的分红公告日历子模式。服务端 v0.1 用日文件名子串判类型
/// （Monthestimate / Quarterestimate / <c>estimate</c> / <c>estimatebyam</c>），本枚举把它下传为客户端可消费的结构：
/// <list type="bullet">
/// <item><c>MonthFirstTradingDay</c>：日历月第 1 个交易日</item>
/// <item><c>MonthLastTradingDay</c>：日历月最后 1 个交易日</item>
/// <item><c>MonthDayOnOrAfter</c>：日历月第 AnnounceDay 个交易日（不足则月末交易日）</item>
/// <item><c>Deferred</c>：不到 AnnounceDay 暂不分红（如季度在 15 号前）— 等下月触发</item>
/// <item><c>QuarterLastTradingDay</c>：季度最后 1 个交易日（3/6/9/12 月份末）</item>
/// <item><c>None</c>：旧版 v0.1 没带该字段（无法投影）。</item>
/// </list>
/// </summary>
public enum MoneyCarryDayKind
{
    /// <summary>
    /// None means the record carries no day kind, so no projection is possible.
    /// </summary>
    None                = 0,
    MonthFirstTradingDay = 1,
    MonthLastTradingDay  = 2,
    MonthDayOnOrAfter    = 3,
    Deferred             = 4,
    QuarterLastTradingDay = 5,
}

/// <summary>
/// Dividend payout frequency; Unknown is the zero default.
/// </summary>
public enum MoneyCarryPeriodKind
{
    Unknown   = 0,
    Daily     = 1,
    Monthly   = 2,
    Quarterly = 3,
    Yearly    = 4,
}
