namespace Mivarel.Presentation.Accounts.Deals;

public static class DealTypeCodes
{
    /// <summary>
    /// Codes are fixed integers, so changing a value changes what each stored code means. Deposit
    /// and Withdraw sit at 51 and 52, apart from the fund deal codes 1 to 10.
    /// </summary>
    public const int Subscribe = 1; // Subscribe / Subscription
    public const int Purchase = 2; // Purchase
    public const int Redeem = 3; // Redeem
    public const int ConvertOut = 4; // Convert Out
    public const int ConvertIn = 5; // Convert In
    public const int DividendCash = 6; // Cash Dividend
    public const int DividendReinvest = 7; // Reinvest Dividend
    public const int Split = 8; // Split
    public const int TimerBuy = 9; // Timer
    public const int UpdateHbShare = 10; // Update HB Share
    public const int Deposit = 51; // Deposit
    public const int Withdraw = 52; // Withdraw
}

public static class DealNumericTolerances
{
    /// <summary>
    /// Share or amount values with a magnitude below 0.01 count as zero, so 0.004 shares is treated
    /// as none held.
    /// </summary>
    public const double ShareZero = 0.01;
    public const double AmountZero = 0.01;
}

public enum DealDividendMode
{
    Cash = 1,
    Reinvest = 2
}

public enum DealChargeTiming
{
    FrontEnd = 1,
    BackEnd = 2
}

public enum DealFeeRateMode
{
    Percentage = 1,
    FixedAmount = 2
}
