/*
 * Holds a published listed-funds snapshot; GetSnapshot is nullable.
 */
namespace Mivarel.Application.Funds;

public interface IListedFundsStore
{
    ListedFundsSnapshot? GetSnapshot();

    void Publish(ListedFundsSnapshot snapshot);

    bool IsReady { get; }
}
