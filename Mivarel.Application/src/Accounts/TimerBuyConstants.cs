namespace Mivarel.Application.Accounts;

/// <summary>定投扣款频率（兑齐老版 <c>TimerBuyPeriod.{M,W,D}</c>；老版枚举名沿用 "period"，注释按"频率"语义写）。</summary>
public enum TimerBuyPeriodType : short
{
    /// <summary>
    /// The short values map to AipType 1, 2 and 3 in order, which is value plus 1.
    /// </summary>
    Month = 0, // TimerBuyPeriod.M → MONTH_EXTRACT_MONEY          → AipType=1
    Week  = 1, // TimerBuyPeriod.W → WEEK_EXTRACT_MONEY           → AipType=2
    Day   = 2, // TimerBuyPeriod.D → EVERYDAY_EXTRACT_MONEY/MARKET_DAY_EXTRACT_MONEY → AipType=3
}

/// <summary>红利领取方式（兑齐老版 <c>DividendWay.{CASH=1, REINVEST=2}</c>）。</summary>
public enum TimerBuyDividendWay : long
{
    /// <summary>
    /// Numbered from 1, so default(long) 0 matches no member.
    /// </summary>
    Cash     = 1, // DividendWay.CASH
    Reinvest = 2, // DividendWay.REINVEST
}

/// <summary>前后端收费（兑齐老版 <c>FundFeeFrontBack.{FRONT_END=1, BACK_END=2}</c>）。</summary>
public enum TimerBuyFeeFrontBack : long
{
    /// <summary>
    /// Starts at 1, so a zero value is not a valid choice.
    /// </summary>
    FrontEnd = 1, // FundFeeFrontBack.FRONT_END
    BackEnd  = 2, // FundFeeFrontBack.BACK_END
}

/// <summary>费率方式（兑齐老版 <c>RateType.{PERCENT=1, FIXED=2}</c>）。</summary>
public enum TimerBuyFeeRateMode : long
{
    /// <summary>
    /// Percent treats the rate as a proportion of the amount, while Fixed treats it as a flat fee.
    /// </summary>
    Percent = 1, // RateType.PERCENT
    Fixed   = 2, // RateType.FIXED
}
