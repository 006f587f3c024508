/*
 * Decides whether the volume layer is hidden by category only, ignoring volume values. An entry
 * marked CommoditySpot hides it. Otherwise its code is checked first against the catalog and then
 * against IndexMarketCategoryResolver.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 现货铜（CU0 / CU9M0 等）成交量图层隔离：
/// 这条判定**只看类别**，不看具体数值（无视 volume=0、非零、超大值）。
/// </summary>
public static class IndexMarketCommoditySpotVolumePresenter
{
    /// <summary>
    /// 是否需在当前图上隔离成交量图层：
    /// ① 条目 <c>Category==CommoditySpot</c>；
    /// ② 否则按代码判定（见 <see cref="ShouldSuppressVolume(string?)"/>）。
    /// 无视样本具体 volume，仅按类别隔离。
    /// </summary>
    public static bool ShouldSuppressVolume(IndexMarketEntry? entry)
    {
        // The entry's own spot category wins outright. A non-spot entry still goes through the
        // code lookup, which returns true if the catalog or resolver classes that code as spot.
        if (entry is not null && entry.Category == IndexMarketCategory.CommoditySpot)
        {
            return true;
        }

        return ShouldSuppressVolume(entry?.Code);
    }

    /// <summary>
    /// 行情目录命中时以目录条目的类别为准；未命中时经 <see cref="IndexMarketCategoryResolver.Resolve"/> 判定是否为 CommoditySpot。
    /// </summary>
    public static bool ShouldSuppressVolume(string? code)
    {
        var c = (code ?? string.Empty).Trim();
        // A null or blank code never suppresses volume.
        if (string.IsNullOrEmpty(c))
        {
            return false;
        }

        var entry = IndexMarketCatalog.FindByCode(c);
        if (entry is not null)
        {
            // A catalog hit is final even when its category is not spot; the resolver is not
            // consulted.
            return entry.Category == IndexMarketCategory.CommoditySpot;
        }

        return IndexMarketCategoryResolver.Resolve(null, c, null, null) == IndexMarketCategory.CommoditySpot;
    }

    /// <summary>子指标派发：只有「成交量/成交额」这一行是成交量本身，无视数值语义一律归其“量类”。</summary>
    public static bool IsVolumeOrAmountIndicator(IndexMarketSubIndicatorKind kind)
        => kind is IndexMarketSubIndicatorKind.Volume or IndexMarketSubIndicatorKind.Amount;
}
