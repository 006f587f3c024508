using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// UI 外观持久化 (theme/font_scale/placement) 在 storage.log 中的诊断行模板。
/// <para>
/// 与 <see cref="TrayDiagLogPresenter"/> 的托盘 soft-fail 模板分属不同文件域，故独立成类。
/// 动态值由调用点传入，本类只拼最终字符串（<see cref="CultureInfo.InvariantCulture"/>），纯 BCL 无状态。
/// </para>
/// <para>
/// 模板：
/// <list type="bullet">
///   <item><description>加载失败行 <c>load-fail: {message}</c></description></item>
///   <item><description>保存失败行 <c>save-fail: {message}</c></description></item>
///   <item><description>placement 加载/保存失败行 <c>placement-load-fail: {message}</c> / <c>placement-save-fail: {message}</c></description></item>
///   <item><description>早期加载失败行 <c>early-load-fail: {message}</c></description></item>
/// </list>
/// </para>
/// </summary>
public static class UiAppearanceDiagLogPresenter
{
    /// <summary>theme/font_scale 加载失败行 · <c>load-fail: {message}</c>。</summary>
    public static string BuildLoadFailLog(string message)
        => FormattableString.Invariant($"load-fail: {message}");

    /// <summary>theme/font_scale 保存失败行 · <c>save-fail: {message}</c>。</summary>
    public static string BuildSaveFailLog(string message)
        => FormattableString.Invariant($"save-fail: {message}");

    /// <summary>窗口 placement 加载失败行 · <c>placement-load-fail: {message}</c>。</summary>
    public static string BuildPlacementLoadFailLog(string message)
        => FormattableString.Invariant($"placement-load-fail: {message}");

    /// <summary>窗口 placement 保存失败行 · <c>placement-save-fail: {message}</c>。</summary>
    public static string BuildPlacementSaveFailLog(string message)
        => FormattableString.Invariant($"placement-save-fail: {message}");

    /// <summary>早期加载失败行 · <c>early-load-fail: {message}</c>。</summary>
    public static string BuildEarlyLoadFailLog(string message)
        => FormattableString.Invariant($"early-load-fail: {message}");
}
