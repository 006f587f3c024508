/*
 * Keeps the latest guzhi display metadata across loads: Set and Clear overwrite unconditionally,
 * while KeepOrReplace ignores null so earlier metadata survives a load that lacks it.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Holds guzhi holding display-column metadata.
/// </summary>
public sealed class FundDetailGuZhiDisplayMetaState
{
    public FundGuZhiDisplayMeta? Meta { get; set; }

    public bool HasMeta => Meta is not null;

    public void Set(FundGuZhiDisplayMeta meta)
    {
        Meta = meta;
    }

    public void KeepOrReplace(FundGuZhiDisplayMeta? meta)
    {
        Meta = meta ?? Meta;
    }

    public void Clear()
    {
        Meta = null;
    }
}
