/*
 * Picks a setup date as a yyyymmdd integer. It takes the profile value, else the catalog value,
 * each accepted only from 19900101 on, else the parsed setup text, else null.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 同类面积图开始根据「成立以来」时间轴最靠右的标尺日解析。
/// 与 <c>FundHomePage.TryResolveFundSetupYmdForPeerShareAnchoring</c> 顺序一致：
/// 资料成立日 → 目录成立日 → setup_date 字符串；先验证日再回退下一级。
/// </summary>
public static class FundDetailPeerSetupYmdPresenter
{
    public static int? Resolve(int? profileYmd, int? catalogYmd, string? setupDateText)
    {
        if (profileYmd is { } py && py >= 19900101)
        {
            return py;
        }

        if (catalogYmd is { } cy && cy >= 19900101)
        {
            return cy;
        }

        if (!string.IsNullOrWhiteSpace(setupDateText)
            && !string.Equals(setupDateText, "---", StringComparison.Ordinal)
            && DateTime.TryParse(setupDateText, out var d))
        {
            // Packs the parsed date into digits, so 2015-03-07 becomes 20150307; parsing follows
            // the current culture.
            return d.Year * 10_000 + d.Month * 100 + d.Day;
        }

        return null;
    }
}
