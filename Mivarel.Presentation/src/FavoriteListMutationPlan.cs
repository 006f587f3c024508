/*
 * Result of a favorite list change: whether to mutate, the restore target, the status text and the
 * code.
 */
namespace Mivarel.Presentation;

public sealed record FavoriteListMutationPlan(
    bool ShouldMutate,
    AccountShortcutTarget RestoreTarget,
    string MidStatus,
    string? FundCode = null);
