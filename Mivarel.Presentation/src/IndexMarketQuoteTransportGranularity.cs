/*
 * Two granularities; Minute is 0, so it is the default value.
 */
namespace Mivarel.Presentation;

/// <summary>报价推送的最细粒度。</summary>
public enum IndexMarketQuoteTransportGranularity
{
    Minute,
    Second
}
