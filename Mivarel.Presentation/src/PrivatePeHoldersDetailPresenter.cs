/*
 * Holding rows and status counts carry the data for a private PE holder detail view, with Status
 * holding one of the four status keys from PrivatePeHoldersCopyPresenter or some other value. The
 * badge palette maps such a status to a pair of ARGB colours: a soft background and a foreground.
 * Resolve reads IsLight inside each branch, so a theme change in UiTypography.Current applies on
 * the next call without any cached state. Every listed status has a dark pair and a light pair,
 * and anything else falls back to the default pair.
 */
namespace Mivarel.Presentation;

/// <summary>一行：披露标签 + 基金代码 + 持有份额 +（兼容）占比字段。</summary>
/// <param name="Status">状态：<see cref="PrivatePeHoldersCopyPresenter.Entered"/>/新进；<see cref="PrivatePeHoldersCopyPresenter.Increased"/>/增持；<see cref="PrivatePeHoldersCopyPresenter.Reduced"/>/减持；<see cref="PrivatePeHoldersCopyPresenter.Exited"/>/退出。</param>
public sealed record PrivatePeHoldingLine(
    string Key,
    string Title,
    string FundCode,
    int? HolderRank,
    long? Shares,
    double? PctTotal,
    string Status);

/// <summary>状态计数。</summary>
public sealed record PrivatePeStatusCount(string Status, int Count);

/// <summary>持有人明细每行的状态徽章配色（背景 soft / 前景 fore，ARGB 字节）。</summary>
/// <remarks>
/// <see cref="Resolve"/> 按状态返回 (soft, fore) 颜色对；浅色主题取 LightSoftXxx/LightForeXxx，其余主题取深色表。
/// </remarks>
public static class PrivatePeHoldersStatusArgbPresenter
{
    // 深色主题（默认）
    public static (byte A, byte R, byte G, byte B) SoftDefault => (255, 42, 42, 42);
    /// <summary>
    /// Every colour here keeps alpha at 255. A new status needs a dark pair, a Light-prefixed pair
    /// and a branch in Resolve, or it silently gets the default pair.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ForeDefault => (255, 156, 163, 175);
    public static (byte A, byte R, byte G, byte B) SoftEnter => (255, 30, 58, 95);
    public static (byte A, byte R, byte G, byte B) ForeEnter => (255, 147, 197, 253);
    public static (byte A, byte R, byte G, byte B) SoftIncrease => (255, 63, 29, 29);
    public static (byte A, byte R, byte G, byte B) ForeIncrease => (255, 255, 136, 136);
    public static (byte A, byte R, byte G, byte B) SoftDecrease => (255, 20, 53, 42);
    public static (byte A, byte R, byte G, byte B) ForeDecrease => (255, 134, 239, 172);
    public static (byte A, byte R, byte G, byte B) SoftExit => (255, 46, 31, 77);
    public static (byte A, byte R, byte G, byte B) ForeExit => (255, 196, 181, 253);

    // 浅色主题：浅色背景配深色前景
    public static (byte A, byte R, byte G, byte B) LightSoftDefault => (255, 247, 248, 250);
    /// <summary>
    /// The light table mirrors the dark one member for member. IsLight is true only for
    /// UiThemeMode.Light, so every other theme mode uses the dark table.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightForeDefault => (255, 91, 101, 114);
    public static (byte A, byte R, byte G, byte B) LightSoftEnter => (255, 214, 236, 250);
    public static (byte A, byte R, byte G, byte B) LightForeEnter => (255, 14, 100, 180);
    public static (byte A, byte R, byte G, byte B) LightSoftIncrease => (255, 255, 235, 238);
    public static (byte A, byte R, byte G, byte B) LightForeIncrease => (255, 198, 40, 40);
    public static (byte A, byte R, byte G, byte B) LightSoftDecrease => (255, 232, 245, 233);
    public static (byte A, byte R, byte G, byte B) LightForeDecrease => (255, 7, 117, 64);
    public static (byte A, byte R, byte G, byte B) LightSoftExit => (255, 237, 231, 246);
    public static (byte A, byte R, byte G, byte B) LightForeExit => (255, 94, 53, 177);

    /// <summary>当前是否为浅色主题。</summary>
    public static bool IsLight => UiTypography.Current.Theme == Mivarel.Application.Ui.UiThemeMode.Light;

    // status key → (soft, fore) 颜色对
    public static ((byte A, byte R, byte G, byte B) Soft, (byte A, byte R, byte G, byte B) Fore) Resolve(string? status)
    {
        // String == is an ordinal, case-sensitive comparison, so a status that differs from the
        // constant in case or padding matches no branch.
        if (status == PrivatePeHoldersCopyPresenter.Entered)
            return IsLight ? (LightSoftEnter, LightForeEnter) : (SoftEnter, ForeEnter);
        if (status == PrivatePeHoldersCopyPresenter.Increased)
            return IsLight ? (LightSoftIncrease, LightForeIncrease) : (SoftIncrease, ForeIncrease);
        if (status == PrivatePeHoldersCopyPresenter.Reduced)
            return IsLight ? (LightSoftDecrease, LightForeDecrease) : (SoftDecrease, ForeDecrease);
        if (status == PrivatePeHoldersCopyPresenter.Exited)
            return IsLight ? (LightSoftExit, LightForeExit) : (SoftExit, ForeExit);
        // Null, empty or unrecognised statuses end here, so Resolve never throws and always
        // returns a pair.
        return IsLight ? (LightSoftDefault, LightForeDefault) : (SoftDefault, ForeDefault);
    }
}
