using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// Per-host-instance bind state for the 详情原文 (other-info) surface. Carries the
/// structured-table bind flags, the 期别 selection guard, and the guZhi quote
/// cache/load-version.
/// </summary>
public sealed class FundDetailOtherInfoBindState
{
    /// <summary>
    /// Clearing both flags lets the next bind render the structured table again and re-wire the
    /// period switch.
    /// </summary>
    public void ResetBindFlags()
    {
        StructuredTableBound = false;
        StructuredTablePeriodWired = false;
    }

    public void ClearGuZhiQuotes()
    {
        GuZhiQuoteFundCode = string.Empty;
        GuZhiQuoteCodesKey = string.Empty;
        GuZhiQuotes = null;
    }

    /// <summary>
    /// Close and fund switch also reset the re-entrancy guard and the load version to 0, so a newly
    /// started quote load starts from a fresh count.
    /// </summary>
    public void Clear()
    {
        ResetBindFlags();
        IsApplyingPeriodSelection = false;
        ClearGuZhiQuotes();
        GuZhiQuoteLoadVersion = 0;
        CrmShell = string.Empty;
    }

    /// <summary>Once-per-host-bind gate for the structured-table renderer.</summary>
    public bool StructuredTableBound { get; set; }

    /// <summary>期别 switch wiring flag.</summary>
    public bool StructuredTablePeriodWired { get; set; }

    /// <summary>Guard against re-entrant selection handling.</summary>
    public bool IsApplyingPeriodSelection { get; set; }

    /// <summary>Last-applied guZhi quote cache keyed on fund + holding-code set.</summary>
    public IReadOnlyDictionary<string, FundDetailGuZhiHoldingQuote>? GuZhiQuotes { get; set; }

    /// <summary>
    /// Together with GuZhiQuoteCodesKey, this identifies which fund and holding-code set the cached
    /// quotes belong to; both are emptied with the cache.
    /// </summary>
    public string GuZhiQuoteFundCode { get; set; } = string.Empty;

    public string GuZhiQuoteCodesKey { get; set; } = string.Empty;

    /// <summary>Latest guZhi quote-load version.</summary>
    public int GuZhiQuoteLoadVersion { get; set; }

    /// <summary>CRM shell html.</summary>
    public string CrmShell { get; set; } = string.Empty;
}
