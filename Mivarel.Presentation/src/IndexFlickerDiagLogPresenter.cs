/*
 * Builds the text of diagnostic log lines for opening the index-market panel, loading its browse
 * list, laying out its columns and choosing how the quote board repaints. Messages with no
 * arguments are constants, and each Build method formats its arguments with string.Create and the
 * invariant culture, so numbers look the same under any machine locale (a total of 12.5 with F1
 * prints "12.5", never "12,5"). Lines that take an openId start with [open=openId], so the lines
 * of one panel open can be grouped, and lines that also take an instanceId add p= and four hex
 * digits. No state is held, so the methods can be called in any order.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Pure copy for index-market flicker / open diagnostics (<c>[open=?]</c> markers).
/// </summary>
public static class IndexFlickerDiagLogPresenter
{
    /// <summary>
    /// Constant messages carry the bare [open?] tag in place of an id.
    /// </summary>
    public const string LoadIndexMarketBrowseAsyncStartLog =
        "[open?] LoadIndexMarketBrowseAsync START";

    public const string LoadIndexMarketBrowseAsyncBeforeRefreshLog =
        "[open?] LoadIndexMarketBrowseAsync: before RefreshIndexMarketQuotesAsync";

    public const string LoadIndexMarketBrowseAsyncEndLog =
        "[open?] LoadIndexMarketBrowseAsync END";

    public const string RefreshIndexMarketQuotesEarlyReturnLog =
        "[open?] RefreshIndexMarketQuotesAsync EARLY-RETURN (not visible)";

    public const string RefreshIndexMarketQuotesEndLog =
        "[open?] RefreshIndexMarketQuotesAsync END";

    /// <summary>
    /// A null caller prints as nothing, giving "caller=" with an empty value.
    /// </summary>
    public static string BuildOpenIndexMarketPanelBrowseEntryLog(string caller) =>
        string.Create(CultureInfo.InvariantCulture, $"[open=?] OpenIndexMarketPanel browse ENTRY caller={caller}");

    public static string BuildOpenIndexMarketPanelShowOverlayDoneLog(long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[open=?] OpenIndexMarketPanel browse: show-overlay done elapsedMs={elapsedMs}");

    public static string BuildBrowsePreLoadLog(int openId, bool fastPath) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] browse: pre-load (fastPath={fastPath})");

    /// <summary>
    /// The visible flag prints as True or False. These are the capitalized forms of bool.ToString,
    /// unlike the lowercase values in the order-session line.
    /// </summary>
    public static string BuildRefreshIndexMarketQuotesStartLog(bool visible) =>
        string.Create(CultureInfo.InvariantCulture, $"[open?] RefreshIndexMarketQuotesAsync START visible={visible}");

    /// <summary>
    /// The visible value is derived from begin and is not passed in, so begin=true gives
    /// "order-session begin visible=true" and false gives "order-session end visible=false".
    /// </summary>
    public static string BuildQuoteOrderSessionLog(int openId, bool begin) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] order-session {(begin ? "begin" : "end")} visible={(begin ? "true" : "false")}");

    public static string BuildQuoteBoardExplicitReorderLog(int openId, string reason) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=explicit-reorder reason={reason}");

    public static string BuildShowMainContentOverlayLog(string contentType) =>
        string.Create(CultureInfo.InvariantCulture, $"ShowMainContentOverlay content={contentType} shown={contentType}");

    public static string BuildApplyBrowseColumnLayoutEntryLog(int openId) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] ApplyBrowseColumnLayout entry");

    /// <summary>
    /// The three timings are in milliseconds, and items is the row count the layout touched.
    /// </summary>
    public static string BuildApplyBrowseColumnLayoutDoneLog(
        int openId, long resolveMs, long setWidthMs, long applyRowsMs, int items) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] ApplyBrowseColumnLayout done resolveMs={resolveMs} setWidthMs={setWidthMs} applyRowsMs={applyRowsMs} items={items}");

    /// <summary>
    /// X4 pads instanceId to at least four uppercase hex digits: 255 prints as 00FF, 70000 prints
    /// as 11170, and -1 prints as FFFFFFFF.
    /// </summary>
    public static string BuildRowWidthChangedLog(int openId, int instanceId, int rows) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] row-width-changed rows={rows}");

    public static string BuildApplyAllBrowseQuoteRowColumnWidthsDoneLog(
        int openId, long totalMs, long headerMs, int items, int changed) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] ApplyAllBrowseQuoteRowColumnWidths done totalMs={totalMs} headerMs={headerMs} items={items} changed={changed}");

    /// <summary>
    /// F1 rounds total to one decimal, so 123.456 prints as 123.5.
    /// </summary>
    public static string BuildHeaderWidthChangedLog(
        int openId, int instanceId, int cols, double total) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] header-width-changed cols={cols} total={total:F1}");

    /// <summary>
    /// F0 rounds each size to whole pixels, so 800.4 x 600.6 -&gt; 1024 x 768 prints as
    /// "800x601-&gt;1024x768".
    /// </summary>
    public static string BuildQuoteListViewSizeChangedLog(
        int openId, int instanceId,
        double prevW, double prevH, double newW, double newH) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] QuoteListView.SizeChanged {prevW:F0}x{prevH:F0}->{newW:F0}x{newH:F0}");

    public static string BuildPanelRootSizeChangedLog(
        int openId, int instanceId,
        double prevW, double prevH, double newW, double newH) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] PanelRoot.SizeChanged {prevW:F0}x{prevH:F0}->{newW:F0}x{newH:F0}");

    public static string BuildEnsureCatalogQuoteListDoneLog(int openId, long elapsedMs, int entries) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] EnsureCatalogQuoteList done elapsedMs={elapsedMs} entries={entries}");

    public static string BuildEnterBrowseModeEntryLog(int openId, int instanceId, bool isBrowse, int entries) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] EnterBrowseMode entry isBrowse={isBrowse} entries={entries}");

    public static string BuildEnterBrowseModeDoneLog(int openId, int instanceId, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] EnterBrowseMode done elapsedMs={elapsedMs}");

    public static string BuildApplyQuoteListModeLayoutSkipRedundantLog(int openId, int instanceId, bool mode) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] ApplyQuoteListModeLayout skip-redundant mode={mode}");

    /// <summary>
    /// A null last prints as nothing, giving "last= ", so hasLast is logged beside it.
    /// </summary>
    public static string BuildApplyQuoteListModeLayoutResetLog(
        int openId, int instanceId, string reset, int entries, bool hasLast, bool? last, bool now) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId} p={instanceId:X4}] ApplyQuoteListModeLayout reset={reset} entries={entries} "
        + $"hasLast={hasLast} last={last} now={now}");

    public static string BuildApplyFilteredQuoteBoardDoneEmptyLog(int openId, long totalMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] ApplyFilteredQuoteBoard done branch=empty totalMs={totalMs}");

    /// <summary>
    /// Only a null reorderReason falls back to "visible-frozen", while an empty string prints as
    /// empty. The orderFrozen=True text is fixed.
    /// </summary>
    public static string BuildQuoteBoardStructureSuppressedLog(
        int openId, string reason, int paintedCount, int nextCount, string? reorderReason = null) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=structure-suppressed reason={reason} "
        + $"painted={paintedCount} next={nextCount} orderFrozen=True "
        + $"reorderReason={reorderReason ?? "visible-frozen"}");

    /// <summary>
    /// The full fingerprint is written here, unlike the fullclear line, which keeps only its first
    /// 64 characters.
    /// </summary>
    public static string BuildQuoteBoardBranchSkipLog(int openId, string fingerprint, int count, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=skip fp={fingerprint} count={count} elapsedMs={elapsedMs}");

    public static string BuildQuoteBoardBranchInplaceLog(
        int openId, string fingerprint, int count, long elapsedMs,
        bool reordered = false, bool reorderSuppressed = false,
        int? viewportStart = null, int? viewportEndExclusive = null, int? fieldsApplied = null,
        bool? orderFrozen = null, string? reorderReason = null)
    {
        // The order fields are added only when orderFrozen has a value and reorderReason is
        // non-empty. If only one of them is given, both are left out.
        var orderExtra = orderFrozen.HasValue && !string.IsNullOrEmpty(reorderReason)
            ? $" orderFrozen={orderFrozen.Value} reorderReason={reorderReason}"
            : string.Empty;
        // The viewport fields appear only when all three are set. If any is null, the shorter line
        // without them is returned.
        if (viewportStart.HasValue && viewportEndExclusive.HasValue && fieldsApplied.HasValue)
        {
            return string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=inplace reordered={reordered} "
                + $"reorderSuppressed={reorderSuppressed}{orderExtra} fp={fingerprint} count={count} elapsedMs={elapsedMs} "
                + $"viewportStart={viewportStart.Value} viewportEnd={viewportEndExclusive.Value} "
                + $"applied={fieldsApplied.Value}");
        }

        return string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=inplace reordered={reordered} "
            + $"reorderSuppressed={reorderSuppressed}{orderExtra} fp={fingerprint} count={count} elapsedMs={elapsedMs}");
    }

    /// <summary>
    /// viewportEndExclusive is logged under the key viewportEnd, the same key the inplace branch
    /// uses.
    /// </summary>
    public static string BuildViewportHydrateLog(
        int openId, int viewportStart, int viewportEndExclusive, int applied, int totalEntries) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board viewport-hydrate viewportStart={viewportStart} "
        + $"viewportEnd={viewportEndExclusive} applied={applied} total={totalEntries}");

    public static string BuildQuoteBoardBranchFullClearLog(
        int openId, string oldFingerprint, string newFingerprint,
        int oldCount, int newCount, long elapsedMs)
    {
        // Null fingerprints become empty, so the Length and range slicing below cannot throw.
        oldFingerprint ??= string.Empty;
        newFingerprint ??= string.Empty;
        // Each fingerprint head is cut to at most 64 characters. A 200-character fingerprint logs
        // Len=200 and its first 64 characters, while a 10-character one logs whole.
        return string.Create(CultureInfo.InvariantCulture, $"[open={openId}] quote-board BRANCH=fullclear oldFpLen={oldFingerprint.Length} "
            + $"newFpLen={newFingerprint.Length} oldFpHead={oldFingerprint[..Math.Min(64, oldFingerprint.Length)]} "
            + $"newFpHead={newFingerprint[..Math.Min(64, newFingerprint.Length)]} count={oldCount}->{newCount} elapsedMs={elapsedMs}");
    }

    /// <summary>
    /// This is the closing line of the fullclear repaint and adds the entry count to the total
    /// time.
    /// </summary>
    public static string BuildApplyFilteredQuoteBoardDoneFullClearLog(int openId, long totalMs, int entries) =>
        string.Create(CultureInfo.InvariantCulture, $"[open={openId}] ApplyFilteredQuoteBoard done branch=fullclear totalMs={totalMs} entries={entries}");
}
