/*
 * Carries a fund's descriptive details as one immutable value that compares equal by content.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// Every field, SetupDate included, is kept as unparsed, unchecked text.
/// </summary>
public sealed record FundDetailSnapshot(
    string FundCode,
    string ShortName,
    string FullName,
    string FundType,
    string InvestStyle,
    string SetupDate,
    string InvestTarget,
    string InvestRange,
    string RiskLevelMemo,
    string CompanyName,
    string TrusteeName,
    string ManagerNames,
    string InvestStrategy,
    string PerformanceBenchmark);
