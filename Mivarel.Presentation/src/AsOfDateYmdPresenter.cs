namespace Mivarel.Presentation;

/// <summary>
/// <c>as_of_date</c>（DateTimeOffset?）↔ 8 位日期整数（例如 20260501）与 <see cref="DateOnly"/> 换算。
/// </summary>
public static class AsOfDateYmdPresenter
{
    /// <summary>
    /// 自 <see cref="DateTimeOffset"/>?（空即 false）转 <c>yyyyMMdd</c> 整数；低于 19000101 则 false。
    /// </summary>
    public static bool TryFromDateTimeOffset(
        DateTimeOffset? dto,
        out int ymd)
    {
        ymd = 0;
        if (dto is not { } a)
        {
            return false;
        }

        // Example: 1 May 2026 gives 2026 × 10000 + 5 × 100 + 1 = 20260501; the offset's own local
        // date is used.
        ymd = a.Year * 10000 + a.Month * 100 + a.Day;
        return ymd >= 19000101;
    }

    /// <summary>
    /// 自 <see cref="DateTimeOffset"/>?（空即空）转 <see cref="DateOnly"/>。
    /// </summary>
    public static DateOnly? TryToDateOnly(DateTimeOffset? dto)
        => dto is null ? null : DateOnly.FromDateTime(dto.Value.Date);
}
