namespace Mivarel.Application.Accounts;

/// <summary>
/// 其他收藏持久化（multi-store lists per account）：
/// - 老版客户端 v2 的 OtherFavoriteList.dat（全局单 list）会在首次访问时迁移为
///   <c>{safeName}.defaultlist.dat</c> 并写入 <c>default_other_favorite_list_id.txt</c>。
/// - 老版客户端 v3 版（Other_XXX.dat）会作为单独 list 迁移（默认 mark isDefault=false）。
/// - 选中 list 通过 <c>other_favorite_current_list_id.txt</c> 记录。
/// </summary>
public interface IOtherFavoriteStore
{
    /// <summary>
    /// Lists every other-favourite list; at most one of them is the default.
    /// </summary>
    Task<IReadOnlyList<OtherFavoriteListRecord>> ListAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Returns null when no default list is set.
    /// </summary>
    Task<OtherFavoriteListRecord?> GetDefaultAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    Task<OtherFavoriteListRecord?> GetAsync(string id, CancellationToken cancellationToken);

    /// <summary>
    /// Returns the created record, including its generated Id.
    /// </summary>
    Task<OtherFavoriteListRecord> CreateAsync(string name, CancellationToken cancellationToken);

    Task RenameAsync(string id, string newName, CancellationToken cancellationToken);

    Task DeleteAsync(string id, CancellationToken cancellationToken);

    /// <summary>
    /// Makes this list the single default one.
    /// </summary>
    Task SetDefaultAsync(string id, CancellationToken cancellationToken);

    /// <summary>
    /// Empties the funds in the list but keeps the list itself.
    /// </summary>
    Task ClearAsync(string id, CancellationToken cancellationToken);

    /// <summary>
    /// listId names the target list, and the fund record also carries its own ListId.
    /// </summary>
    Task AddFundAsync(string listId, OtherFavoriteFundRecord fund, CancellationToken cancellationToken);

    Task RemoveFundAsync(string listId, string fundCode, CancellationToken cancellationToken);

    Task<string?> GetDefaultIdAsync(CancellationToken cancellationToken);
}
