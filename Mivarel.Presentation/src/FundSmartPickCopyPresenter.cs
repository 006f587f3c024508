/*
 * Supplies the texts for the fund-pick screen: return-range and interval labels, filter chip
 * captions and star thresholds. Each member asks UiMessages for a text by key, passing a Chinese
 * text alongside it. The formatting methods fill the returned template with string.Format under
 * the current culture. Nothing is cached, so every read repeats the lookup.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation
{
    /// <summary>
    /// 挑选基金相关文案（区间、条件 Chip、星级阈值）。
    /// </summary>
    public static class FundSmartPickCopyPresenter
    {
        /// <summary>
        /// Return-range texts; the dash and the ≥ and &lt; signs come from the supplied text and
        /// are not built here.
        /// </summary>
        public static string ReturnFrom50To100 => UiMessages.Get("SmartPickReturnFrom50To100", "回报50%–100%");

        public static string ReturnFrom20To50 => UiMessages.Get("SmartPickReturnFrom20To50", "回报20%–50%");

        public static string ReturnFrom0To20 => UiMessages.Get("SmartPickReturnFrom0To20", "回报0%–20%");

        public static string ReturnGe100 => UiMessages.Get("SmartPickReturnGe100", "回报≥100%");

        public static string ReturnCustom => UiMessages.Get("SmartPickReturnCustom", "回报：自定义");

        public static string ReturnLt0 => UiMessages.Get("SmartPickReturnLt0", "回报<0%");

        public static string ReturnAll => UiMessages.Get("SmartPickReturnAll", "回报：全部");

        /// <summary>
        /// Interval texts for one to five years plus a half-year option, each read fresh on every
        /// access.
        /// </summary>
        public static string Interval1Y => UiMessages.Get("SmartPickInterval1Y", "1年");

        public static string Interval2Y => UiMessages.Get("SmartPickInterval2Y", "2年");

        public static string Interval3Y => UiMessages.Get("SmartPickInterval3Y", "3年");

        public static string Interval4Y => UiMessages.Get("SmartPickInterval4Y", "4年");

        public static string Interval5Y => UiMessages.Get("SmartPickInterval5Y", "5年");

        public static string Interval6M => UiMessages.Get("SmartPickInterval6M", "半年");

        public static string AllLabel => UiMessages.Get("SmartPickAllLabel", "全部");

        public static string FundSuffix => UiMessages.Get("SmartPickFundSuffix", "基金");

        /// <summary>
        /// The template comes from UiMessages, so a localized text must use only {0}: a template
        /// with {1} throws FormatException for lack of a second argument, and one without {0} drops
        /// the label.
        /// </summary>
        public static string FormatTagChip(string label)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickTagChip", "附加：{0}"), label);
        }

        public static string FormatTrackedIndexChip(string label)
        {
            return string.Format(CultureInfo.CurrentCulture,
                UiMessages.Get("SmartPickTrackedIndexChip", "跟踪指数：{0}"), label);
        }

        public static string FormatSectorThemeChip(string label)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickSectorThemeChip", "主题：{0}"), label);
        }

        /// <summary>
        /// Fund, company and manager thresholds differ only in template key; star is inserted
        /// without range checking, so 0 or 6 print unchanged.
        /// </summary>
        public static string FormatMinFundStar(int star)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickMinFundStar", "基金≥{0}星"), star);
        }

        public static string FormatMinCompanyStar(int star)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickMinCompanyStar", "公司≥{0}星"), star);
        }

        public static string FormatMinManagerStar(int star)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickMinManagerStar", "经理≥{0}星"), star);
        }

        public static string FormatKeywordChip(string keyword)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickKeywordChip", "关键字：{0}"), keyword);
        }

        /// <summary>
        /// lo and hi are inserted as already formatted strings; nothing here parses or orders them,
        /// so swapped bounds print swapped.
        /// </summary>
        public static string FormatCustomReturnRange(string lo, string hi)
        {
            return string.Format(CultureInfo.CurrentCulture,
                UiMessages.Get("SmartPickCustomReturnRange", "回报 {0}–{1}"), lo, hi);
        }

        public static string FormatIntervalQuick(string quick)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickIntervalQuick", "时间：{0}"), quick);
        }

        public static string FormatIntervalRange(string start, string end)
        {
            return string.Format(CultureInfo.CurrentCulture,
                UiMessages.Get("SmartPickIntervalRange", "时间：{0}～{1}"), start, end);
        }

        /// <summary>
        /// Takes exactly two names; any further names show only through the template's trailing
        /// text.
        /// </summary>
        public static string FormatManagersMore(string first, string second)
        {
            return string.Format(CultureInfo.CurrentCulture,
                UiMessages.Get("SmartPickManagersMore", "{0}、{1}等"), first, second);
        }

        /// <summary>
        /// Threshold text with no subject, unlike the fund, company and manager variants above.
        /// </summary>
        public static string FormatStarThreshold(int star)
        {
            return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("SmartPickStarThreshold", "≥{0}星"), star);
        }
    }
}
