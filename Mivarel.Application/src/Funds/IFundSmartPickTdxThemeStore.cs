/*
 * Holds a published theme snapshot. GetSnapshot is nullable, and IsReady lets callers check before
 * reading.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Funds;

public interface IFundSmartPickTdxThemeStore
{
    FundSmartPickTdxThemeSnapshot? GetSnapshot();

    void Publish(FundSmartPickTdxThemeSnapshot snapshot);

    bool IsReady { get; }
}
