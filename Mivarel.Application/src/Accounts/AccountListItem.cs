namespace Mivarel.Application.Accounts;

/// <summary>帳戶頁收藏列（與 APP 自選表相同概念，帳戶範圍 key-value）。</summary>
public sealed record AccountFavoriteItem(
    string FundCode,
    string FundName,
    string InvestType = "",
    int WatchlistId = 1);

/// <summary>帳戶權益指數折線上一天的點位（1,000 基準）。</summary>
public sealed record AccountEquityIndexPoint(int StatDate, decimal Index);
