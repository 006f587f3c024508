namespace Mivarel.Presentation;

/// <summary>listed-funds.json 内存空且磁盘有效时应回填。</summary>
public static class ListedFundsDiskHydratePresenter
{
    public const string FileName = "listed-funds.json";

    /// <summary>
    /// Hydrate from disk only when the in-memory store is empty and the disk copy has items.
    /// </summary>
    public static bool ShouldHydrate(bool storeEmpty, int diskItemCount) =>
        storeEmpty && diskItemCount > 0;
}
