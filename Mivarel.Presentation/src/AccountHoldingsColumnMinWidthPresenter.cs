/*
 * Maps a holdings column id to its minimum width. "code" and "name" have their own floors, and
 * every other id falls back to 56.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 账户持仓表各声明列的最小宽度（DIU）；用户始终可拖窄，不能低于此下限。
/// </summary>
public static class AccountHoldingsColumnMinWidthPresenter
{
    public const double Code = 82d;
    public const double Name = 80d;
    public const double Default = 56d;

    public static double Resolve(string id) => id switch
    {
        "code" => Code,
        "name" => Name,
        _ => Default
    };
}
