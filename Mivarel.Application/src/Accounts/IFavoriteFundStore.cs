/*
 * Persisted favourite funds. Single records are removed by fund code, and the whole list can be
 * cleared or replaced at once.
 */
namespace Mivarel.Application.Accounts;

public interface IFavoriteFundStore
{
    Task<IReadOnlyList<FavoriteFundRecord>> ListAsync(CancellationToken cancellationToken);

    /// <summary>
    /// A single upsert call covers both the add case and the update case.
    /// </summary>
    Task AddOrUpdateAsync(FavoriteFundRecord record, CancellationToken cancellationToken);

    Task RemoveAsync(string fundCode, CancellationToken cancellationToken);

    Task ClearAsync(CancellationToken cancellationToken);

    Task ReplaceAllAsync(IReadOnlyList<FavoriteFundRecord> records, CancellationToken cancellationToken);
}
