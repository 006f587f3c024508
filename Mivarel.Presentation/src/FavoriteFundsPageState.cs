using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>查询自选基金页展示模型（请求中 / ok / failed）。</summary>
public sealed record FavoriteFundsPageState(
    int TotalCount,
    string LatestAddedAtText,
    IReadOnlyList<FavoriteFundRecord> Funds,
    string HintText,
    FavoriteFundsPagePhase Phase = FavoriteFundsPagePhase.Content);
