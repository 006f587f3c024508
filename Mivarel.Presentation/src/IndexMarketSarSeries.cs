/*
 * Bundles a SAR value array with an integer trend array as one result.
 */
using Mivarel.Domain;

namespace Mivarel.Presentation;

public sealed record IndexMarketSarSeries(double[] Sar, int[] Trend);
