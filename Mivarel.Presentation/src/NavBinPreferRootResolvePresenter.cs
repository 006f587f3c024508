using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// NAVBIN probe 与「优先版本目录」安装 / Hotfix 上拉用的解析决策（纯逻辑可测）。
/// 关键词：NaV-BIN 优先版本目录 安装 Hotfix 边界
/// </summary>
public static class NavBinPreferRootResolvePresenter
{
    /// <summary>
    /// Ready needs both the Ready kind and a non-blank version root.
    /// </summary>
    public static bool IsReady(NavStoreVersionContext context) =>
        context.Availability.Kind == NavStoreAvailabilityKind.Ready
        && !string.IsNullOrWhiteSpace(context.VersionRoot);

    /// <summary>
    /// 首次 <see cref="INavActiveVersionResolver.ResolveAsync"/> 未 Ready 时，
    /// 可选拉取 <see cref="INavBinPreferRootEnsure"/> 再解析一次（仅由 UI 调用路径触发，不得挂首屏）。
    /// </summary>
    public static async Task<(NavStoreVersionContext Context, bool PulledPreferRoot)> ResolveWithEnsureAsync(
        INavActiveVersionResolver resolver,
        INavBinPreferRootEnsure? preferRootEnsure,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(resolver);

        var first = await resolver.ResolveAsync(cancellationToken).ConfigureAwait(false);
        // With no ensure hook, the first result is returned even when not Ready.
        if (IsReady(first) || preferRootEnsure is null)
        {
            return (first, PulledPreferRoot: false);
        }

        // The ensure result is not checked; the second resolve decides the outcome, and
        // PulledPreferRoot stays true even if it is still not Ready.
        await preferRootEnsure.TryEnsureReadyAsync(cancellationToken).ConfigureAwait(false);
        var second = await resolver.ResolveAsync(cancellationToken).ConfigureAwait(false);
        return (second, PulledPreferRoot: true);
    }
}
