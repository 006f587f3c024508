/*
 * Three phases numbered 0 to 2, with Loading as the default.
 */
namespace Mivarel.Presentation;

/// <summary>自选基金页的阶段。</summary>
public enum FavoriteFundsPagePhase
{
    Loading,
    Content,
    Failed
}
