/*
 * History of recently viewed funds. Records are appended one at a time, listed, or cleared
 * together; there is no single-item removal.
 */
namespace Mivarel.Application.Accounts;

public interface IRecentFundStore
{
    Task<IReadOnlyList<RecentFundViewRecord>> ListAsync(CancellationToken cancellationToken);

    Task AppendAsync(RecentFundViewRecord record, CancellationToken cancellationToken);

    Task ClearAsync(CancellationToken cancellationToken);
}
