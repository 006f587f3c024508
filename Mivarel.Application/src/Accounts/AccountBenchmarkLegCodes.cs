namespace Mivarel.Application.Accounts;

/// <summary>Benchmark series codes injected into cashflow XIRR only — not portfolio holdings.</summary>
public static class AccountBenchmarkLegCodes
{
    /// <summary>
    /// These are the equity and fixed-income leg codes, and each display name below pairs with its
    /// code.
    /// </summary>
    public const string EquityLegApiCode = "399300";

    public const string FixedIncomeLegApiCode = "000012";

    public const string EquityLegDisplayName = "沪深300";

    public const string FixedIncomeLegDisplayName = "国债指数";
}
