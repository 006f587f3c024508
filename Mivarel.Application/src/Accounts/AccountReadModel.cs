/*
 * Bundles the account snapshot with its positions and transactions lists.
 */
namespace Mivarel.Application.Accounts;

public sealed record AccountReadModel(
    AccountSnapshot Snapshot,
    IReadOnlyList<AccountPositionItem> Positions,
    IReadOnlyList<AccountTransactionItem> Transactions);
