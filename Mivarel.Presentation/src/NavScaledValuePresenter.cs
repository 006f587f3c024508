namespace Mivarel.Presentation;

/// <summary>
/// latest.json：scaled 整数除以 scale 还原 decimal；非正值返回 null。
/// </summary>
public static class NavScaledValuePresenter
{
    public static decimal? FromScaled(long? scaled, long scale)
    {
        // Zero and negative values become null, as does a non-positive scale, which also prevents
        // division by zero.
        if (scaled is null || scaled <= 0 || scale <= 0)
        {
            return null;
        }

        // Example: scaled 12345 with scale 10000 gives 1.2345.
        return (decimal)scaled.Value / scale;
    }
}
