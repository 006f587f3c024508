/*
 * Merges a compare payload into a snapshot of column texts and returns a new snapshot built from
 * the merged values.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 校准表与收益对标跳板动作参数边界。
/// 仅复刻榜单行上用于跳板所需的字段，避免将展示层对象直接当作跳转参数。
/// </summary>
public static class GuZhiCompareSlotIsolationPresenter
{
    /// <summary>校准表为跳板精确匹配而采集的列快照。</summary>
    public sealed record GuZhiSlots(
        string ActualNavText,
        string ActualChangeText,
        string ActualChangePctText,
        string DeviationText,
        string SetupDateText,
        string CompanyNameText);

    /// <summary>
    /// 先 <c>IsBlankCell</c> 回填，再按日类型/全市场把真实日排名写回日偏离/日涨幅列。
    /// </summary>
    public static GuZhiSlots ApplyTipCompareLikeLegacyBoard(GuZhiSlots slots, BoardCompareApplyPayload tip)
    {
        var actualChangePct = slots.ActualChangePctText;
        var deviation = slots.DeviationText;

        // These are backfills only. The percent and deviation slots take the payload values just
        // when their own text is blank and the payload text is not, so existing values are kept.
        if (BoardCompareApplyPayload.IsBlankCell(actualChangePct) && !BoardCompareApplyPayload.IsBlankCell(tip.PrevNavText))
        {
            actualChangePct = tip.PrevNavText;
        }

        if (BoardCompareApplyPayload.IsBlankCell(deviation) && !BoardCompareApplyPayload.IsBlankCell(tip.PrevAccNavText))
        {
            deviation = tip.PrevAccNavText;
        }

        var actualRankMivarelCategory = slots.ActualNavText;
        var actualRankAllMarket = slots.ActualChangeText;

        // The first two slots are overwritten whenever the payload rank text is non-blank,
        // whatever they held before.
        if (!BoardCompareApplyPayload.IsBlankCell(tip.DayTypeRankText))
        {
            actualRankMivarelCategory = tip.DayTypeRankText;
        }

        if (!BoardCompareApplyPayload.IsBlankCell(tip.DayAllRankText))
        {
            actualRankAllMarket = tip.DayAllRankText;
        }

        // The last two slots always take the payload's week texts, even blank ones, replacing the
        // incoming SetupDateText and CompanyNameText.
        return new GuZhiSlots(
            actualRankMivarelCategory,
            actualRankAllMarket,
            actualChangePct,
            deviation,
            tip.WeekRiseText,
            tip.WeekRankText);
    }
}
