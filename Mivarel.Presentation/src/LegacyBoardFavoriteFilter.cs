namespace Mivarel.Presentation;

/// <summary>
/// 盘面按自选过滤：全部 / 仅自选 / 仅非自选。
/// </summary>
public enum LegacyBoardFavoriteFilter
{
    All,
    FavoriteOnly,
    NonFavoriteOnly
}
