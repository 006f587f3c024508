namespace Mivarel.Presentation;

/// <summary>
/// 开箱 / 帧渲染 TODO(diag) 日志行 — 共享给 App / Windows 运行时。
/// </summary>
public static class IndexPerfDiagLogPresenter
{
    /// <summary>Open-single chart phase 1 <c>TODO(diag) open-single tryload</c>.</summary>
    public static string BuildOpenSingleTryLoadLog(string code, long ms, bool hit, int bars, bool ui) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"TODO(diag) open-single tryload code={code} ms={ms} hit={hit} bars={bars} ui={ui}");

    /// <summary>Open-single phase 2 <c>TODO(diag) open-single rest</c>.</summary>
    public static string BuildOpenSingleRestLog(string code, long ms, int items, bool ui) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"TODO(diag) open-single rest code={code} ms={ms} items={items} ui={ui}");

    /// <summary>Open-single phase 3 disk merge + background save <c>TODO(diag) open-single merge+save</c>.</summary>
    public static string BuildOpenSingleMergeSaveLog(string code, long ms, int bars, bool ui) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"TODO(diag) open-single merge+save code={code} ms={ms} bars={bars} ui={ui}");

    /// <summary>Per-frame chart render stats without visual-state envelope.</summary>
    public static string BuildFrameRenderStatsLog(
        int frame,
        double renderAllP50,
        double renderAllP95,
        double candlesP50,
        double subP50,
        double axesP50,
        double legendsP50,
        int poolNewElements,
        int newBrushes,
        int candleChildren,
        int subBarChildren,
        int wickCap,
        int barCap) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"frame={frame} renderAll p50={renderAllP50:F1}ms p95={renderAllP95:F1}ms candles p50={candlesP50:F1}ms sub p50={subP50:F1}ms axes p50={axesP50:F1}ms legends p50={legendsP50:F1}ms poolNewElements={poolNewElements} newBrushes={newBrushes} candleChildren={candleChildren} subBarChildren={subBarChildren} wickCap={wickCap} barCap={barCap}");

    /// <summary>Per-frame chart render stats with visual-state envelope.</summary>
    public static string BuildFrameRenderStatsLog(
        int frame,
        double renderAllP50,
        double renderAllP95,
        double candlesP50,
        double subP50,
        double axesP50,
        double legendsP50,
        double readoutP50,
        int poolNewElements,
        int newBrushes,
        int candleChildren,
        int subBarChildren,
        int wickCap,
        int barCap,
        string visualState,
        bool cacheHit,
        string chartKey,
        long requestGeneration) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"{BuildFrameRenderStatsLog(frame, renderAllP50, renderAllP95, candlesP50, subP50, axesP50, legendsP50, poolNewElements, newBrushes, candleChildren, subBarChildren, wickCap, barCap)} readout p50={readoutP50:F1}ms visualState={visualState} cacheHit={cacheHit} chartKey={chartKey} requestGeneration={requestGeneration}");
}
