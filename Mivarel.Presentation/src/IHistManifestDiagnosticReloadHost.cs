/*
 * Supplies the diagnostic reload's data root, threshold date, market label, watched fund codes per
 * market (with the visible board count and a loaded flag as out values), the manifest snapshot and
 * a log sink.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// HistManifestDiagnosticReloadController 所需的宿主能力（由 Shell 实现并传入）。
/// </summary>
public interface IHistManifestDiagnosticReloadHost
{
    string ResolveDataRoot();

    int ResolveThresholdYmd();

    string ResolveMarketLabel(ChromeNavUniverse market);

    IReadOnlyList<string> BuildDiagnosticWatchFundCodes(ChromeNavUniverse market, out int boardVisibleFundCount, out bool boardLoaded);

    HistManifestSnapshot LoadSnapshot(string dataRoot);

    void LogNavStore(string message);
}
