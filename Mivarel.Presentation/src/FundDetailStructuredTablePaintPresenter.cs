/*
 * Clamps row counts for painting a table in stages: a first paint capped at 48 rows, of which up
 * to 16 are painted synchronously, then idle batches of up to 32. For example, 100 rows give a cap
 * of 48 and a sync count of 16, and an idle batch starting at 16 covers 32 rows. Negative inputs
 * clamp to zero.
 */
namespace Mivarel.Presentation;

public static class FundDetailStructuredTablePaintPresenter
{
    public const int FirstPaintCap = 48;
    public const int SyncFirstBatch = 16;

    public static int ResolvePaintCap(int totalRows, int cap = FirstPaintCap)
    {
        return Math.Min(Math.Max(0, totalRows), cap);
    }

    public static int ResolveSyncPaint(int paintCap, int syncBatch = SyncFirstBatch)
    {
        return Math.Min(Math.Max(0, paintCap), syncBatch);
    }

    public static int ResolveIdleBatchCount(int paintCap, int start, int idleBatch = 32)
    {
        return Math.Max(0, Math.Min(idleBatch, paintCap - start));
    }

    public static int ResolveAppendEnd(int rowCount, int start, int count)
    {
        return Math.Min(rowCount, start + Math.Max(0, count));
    }

    /// <summary>
    /// A negative hint, meaning no hint, inserts at the front.
    /// </summary>
    public static int ResolveInsertIndexBeforeHint(int hintIndexOrNegative)
    {
        return Math.Max(0, hintIndexOrNegative);
    }
}
