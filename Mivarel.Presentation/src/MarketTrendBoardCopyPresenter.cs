/*
 * Supplies the display text for a market-trend board: tab names, short labels, structure and
 * stance wording, advice and verdict sentences, and filled-in headers and counts. Every member
 * resolves its text through UiMessages.Get with a key and a Chinese fallback, and the class keeps
 * no state of its own. Several entries are fragments rather than whole sentences: prefixes ending
 * in a colon, suffixes starting with punctuation, and templates that take a short name or a nuance
 * piece. The Format methods fill numbered placeholders under CultureInfo.CurrentCulture, which
 * affects how the integer arguments are rendered but not the string arguments.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>市场趋势板块标题与结论文案。</summary>
public static class MarketTrendBoardCopyPresenter
{
    /// <summary>
    /// Each property is expression-bodied, so the lookup runs on every read and picks up a culture
    /// or resource change without a restart. The second argument is only the fallback, used when
    /// the key is missing. Callers that need a stable value should read it once. The descriptively
    /// named labels keep their original numbered keys ("MarketTrendLabel001" to
    /// "MarketTrendLabel102"), so existing translations still apply.
    /// </summary>
    public static string EmptyText => UiMessages.Get("MarketTrendEmptyText", "---");
    /// <summary>
    /// This is the sentence-length counterpart to EmptyText's placeholder. The two use different
    /// keys, so translating one leaves the other unchanged.
    /// </summary>
    public static string NoDataHint => UiMessages.Get("MarketTrendLabel001", "暂无趋势数据，请确认服务端已生成结构结论。");
    /// <summary>
    /// The bias words use descriptive keys instead of the numbered MarketTrendLabel series.
    /// BiasBear, further down, follows the same key style.
    /// </summary>
    public static string BiasBull => UiMessages.Get("MarketTrendBiasBull", "偏多");
    public static string BiasPressure => UiMessages.Get("MarketTrendBiasPressure", "承压");
    public static string NoStructureHint => UiMessages.Get("MarketTrendLabel002", "暂无结构提示");
    public static string ScenarioDisclaimer => UiMessages.Get("MarketTrendLabel003", "情景示意，不是点位预测");
    public static string SupportBroken => UiMessages.Get("MarketTrendLabel004", "中长期支撑已破");
    public static string DownChannelZone => UiMessages.Get("MarketTrendLabel005", "下跌通道区");
    public static string SupportZone => UiMessages.Get("MarketTrendLabel006", "中长期支撑区");
    public static string LightMainLine => UiMessages.Get("MarketTrendLabel007", "主线");
    public static string LightStructure => UiMessages.Get("MarketTrendLabel008", "结构");
    public static string LightMomentum => UiMessages.Get("MarketTrendLabel009", "动能");
    public static string NearStructure => UiMessages.Get("MarketTrendLabel010", "近端结构");
    public static string FarSupport => UiMessages.Get("MarketTrendLabel011", "远端支撑");
    public static string BrokenDiverged => UiMessages.Get("MarketTrendLabel012", "破位分化");
    /// <summary>
    /// These single words also appear inside longer labels, such as SupportBroken and
    /// DownChannelZone. Each has its own key, so translating a keyword does not change the longer
    /// labels, and the reverse holds too.
    /// </summary>
    public static string BrokenKeyword => UiMessages.Get("MarketTrendLabel013", "已破");
    public static string ChannelKeyword => UiMessages.Get("MarketTrendLabel014", "通道");
    public static string SupportKeyword => UiMessages.Get("MarketTrendLabel015", "支撑");
    /// <summary>
    /// The seven advice strings each carry the "更适合：" lead-in inside their own text. Changing that
    /// lead-in means editing all seven keys, from Label016 to Label022.
    /// </summary>
    public static string AdviceBrokenReboundWatch => UiMessages.Get("MarketTrendLabel016", "更适合：结构仍破、短线或有反弹，宜克制追高");
    public static string AdviceBrokenThemeHolds => UiMessages.Get("MarketTrendLabel017", "更适合：盯本指数站回，兼顾主线已相对稳住，再考虑做多");
    public static string AdviceBroken => UiMessages.Get("MarketTrendLabel018", "更适合：先观望，等结构站回后再考虑做多");
    public static string AdviceDownChannelThemeHolds => UiMessages.Get("MarketTrendLabel019", "更适合：控制节奏，对照主线是否继续稳住，再考虑做多");
    public static string AdviceDownChannel => UiMessages.Get("MarketTrendLabel020", "更适合：不宜追涨，先看结构能否止住再考虑做多");
    public static string AdviceThemeLags => UiMessages.Get("MarketTrendLabel021", "更适合：主线落后，控制节奏，仍宜克制");
    public static string AdviceTrendFollow => UiMessages.Get("MarketTrendLabel022", "更适合：趋势跟随思路，仍要看近端结构");
    /// <summary>
    /// Each scenario line embeds its own label and colon. ScenarioDisclaimer is a separate caveat
    /// string with its own key.
    /// </summary>
    public static string ScenarioHoldSupport => UiMessages.Get("MarketTrendLabel023", "守住情景：近端结构附近震荡偏稳");
    public static string ScenarioDownChannel => UiMessages.Get("MarketTrendLabel024", "通道情景：偏下探节奏，不宜追涨");
    /// <summary>
    /// The verdicts form a grid of structure state (broken, down channel, holding support) by theme
    /// state (holds, lags, or not mentioned). That gives nine entries, plus
    /// VerdictBrokenReboundWatch. This class only supplies the text and does not pick which verdict
    /// applies.
    /// </summary>
    public static string VerdictBrokenReboundWatch => UiMessages.Get("MarketTrendLabel025", "中长期仍破且偏离较大；短线或有反弹，先观察勿追");
    public static string VerdictBrokenThemeHolds => UiMessages.Get("MarketTrendLabel026", "本指数结构仍待站回；主线已相对稳住，不宜按全面最谨慎处理");
    public static string VerdictDownChannelThemeHolds => UiMessages.Get("MarketTrendLabel027", "本指数仍偏下探节奏；主线相对稳住，控制节奏观察");
    public static string VerdictHoldSupportThemeHolds => UiMessages.Get("MarketTrendLabel028", "可按趋势思路，兼顾主线与近端结构");
    public static string VerdictBrokenThemeLags => UiMessages.Get("MarketTrendLabel029", "主线仍落后，本指数亦待站回，宜观望、勿追高");
    public static string VerdictDownChannelThemeLags => UiMessages.Get("MarketTrendLabel030", "主线落后且仍处下探节奏，不宜追涨");
    public static string VerdictHoldSupportThemeLags => UiMessages.Get("MarketTrendLabel031", "本指数结构尚可，但主线落后，仍宜克制");
    public static string VerdictBroken => UiMessages.Get("MarketTrendLabel032", "本指数结构已破，先观望等站回，慎追高");
    public static string VerdictDownChannel => UiMessages.Get("MarketTrendLabel033", "控制节奏，勿追涨，等结构止住再考虑做多");
    public static string VerdictHoldSupport => UiMessages.Get("MarketTrendLabel034", "可按趋势思路，仍要盯近端结构");
    /// <summary>
    /// FormatRegimeLine embeds the same full-width prefix in its own template under a separate key.
    /// A translation has to change both to stay consistent.
    /// </summary>
    public static string RegimePrefix => UiMessages.Get("MarketTrendLabel035", "大势：");
    /// <summary>
    /// This differs from RegimePrefix only in the colon: RegimePrefix ends with a full-width
    /// colon, this one with an ASCII colon. They are kept as separate keys, so merging them changes
    /// how the text is spaced.
    /// </summary>
    public static string RegimePrefixAsciiColon => UiMessages.Get("MarketTrendLabel036", "大势:");
    public static string BullishSectors => UiMessages.Get("MarketTrendLabel037", "偏多行业");
    public static string MarketNarrative => UiMessages.Get("MarketTrendLabel038", "市场叙事");
    public static string Observing => UiMessages.Get("MarketTrendLabel039", "观察中");
    public static string GrowthVane => UiMessages.Get("MarketTrendLabel040", "成长风向");
    /// <summary>
    /// This short theme name is the kind of value FormatThemeLeadFirstHold and FormatThemeLeadLags
    /// take as shortVane.
    /// </summary>
    public static string ThemeVaneDefault => UiMessages.Get("MarketTrendThemeVaneDefault", "科创");
    public static string ThemeLeadObserving => UiMessages.Get("MarketTrendThemeLeadObserving", "主线观察中");
    public static string RelativeVaneHoldsFirst => UiMessages.Get("MarketTrendLabel041", "相对态：风向先于宽基守住（观察框架，非预测）");
    /// <summary>
    /// The leading newline is part of the resource value. If a translation drops it, the narrative
    /// runs onto the previous line. MarketNarrative above holds the same words without the newline
    /// or colon.
    /// </summary>
    public static string MarketNarrativeLinePrefix => UiMessages.Get("MarketTrendLabel042", "\n市场叙事：");
    /// <summary>
    /// These two are the only entries that begin with the enumeration comma "、". That comma acts as
    /// the separator when they fill a theme-lead template's nuance slot, which sits directly after
    /// fixed text.
    /// </summary>
    public static string NuanceRelativelyStronger => UiMessages.Get("MarketTrendLabel043", "、相对偏强");
    public static string NuanceRelativelyWeaker => UiMessages.Get("MarketTrendLabel044", "、相对偏弱");
    /// <summary>
    /// These are index display names; IndexNameChiNext is defined further down. GrowthSplitIntro
    /// writes its two index names into its own text rather than reusing these entries.
    /// </summary>
    public static string IndexNameSse => UiMessages.Get("MarketTrendLabel045", "上证");
    public static string IndexNameHs300 => UiMessages.Get("MarketTrendLabel046", "沪深300");
    public static string Bulls => UiMessages.Get("MarketTrendLabel047", "多头");
    public static string Stalemate => UiMessages.Get("MarketTrendLabel048", "胶着");
    public static string Weakening => UiMessages.Get("MarketTrendLabel049", "转弱");
    public static string Declining => UiMessages.Get("MarketTrendLabel050", "下行");
    public static string BiasBear => UiMessages.Get("MarketTrendBiasBear", "偏空");
    public static string Weakness => UiMessages.Get("MarketTrendLabel051", "弱势");
    public static string Strength => UiMessages.Get("MarketTrendLabel052", "强势");
    public static string BuildingUp => UiMessages.Get("MarketTrendLabel053", "蓄势");
    public static string TurningStrongWatch => UiMessages.Get("MarketTrendLabel054", "转强观察");
    public static string GoldenCross => UiMessages.Get("MarketTrendLabel055", "金叉");
    public static string Divergence => UiMessages.Get("MarketTrendLabel056", "分化");
    public static string Defensive => UiMessages.Get("MarketTrendLabel057", "防守");
    public static string Watch => UiMessages.Get("MarketTrendLabel058", "观察");
    public static string Unknown => UiMessages.Get("MarketTrendUnknown", "未知");
    public static string GrowthDiverged => UiMessages.Get("MarketTrendLabel059", "成长分化");
    public static string OneSide => UiMessages.Get("MarketTrendLabel060", "一端");
    public static string TrendDiverged => UiMessages.Get("MarketTrendLabel061", "走势分化");
    public static string InternallyInconsistent => UiMessages.Get("MarketTrendLabel062", "内部不一致");
    public static string InternallyOutOfSync => UiMessages.Get("MarketTrendLabel063", "内部不同步");
    /// <summary>
    /// GrowthSplitIntro ends in a dash so that GrowthSplitOneBroken or GrowthSplitOutOfStep can
    /// follow it. FormatGrowthSplit covers a similar message in a single template that names which
    /// index broke.
    /// </summary>
    public static string GrowthSplitIntro => UiMessages.Get("MarketTrendLabel064", "成长内部分化：创业板与科创50（当前成长风向标）一强一弱——");
    public static string GrowthSplitOneBroken => UiMessages.Get("MarketTrendLabel065", "一只已跌破中长期支撑、另一只尚未跌破；短线宜谨慎，先看权重能否稳住。");
    public static string GrowthSplitOutOfStep => UiMessages.Get("MarketTrendLabel066", "两边步调不一，不宜按全面转空或全面转多来做，短线宜谨慎。");
    /// <summary>
    /// The three EMA labels keep the Latin "EMA" in their fallbacks, so a translation can keep or
    /// replace it per key.
    /// </summary>
    public static string EmaAlert => UiMessages.Get("MarketTrendLabel067", "EMA警戒");
    public static string EmaBearish => UiMessages.Get("MarketTrendLabel068", "EMA偏空");
    public static string EmaDowntrend => UiMessages.Get("MarketTrendLabel069", "EMA下跌趋势");
    public static string IndexNameChiNext => UiMessages.Get("MarketTrendLabel070", "创业板");
    /// <summary>
    /// Both group prefixes end in a full-width colon, so whatever follows them needs no extra
    /// separator.
    /// </summary>
    public static string BullishGroupPrefix => UiMessages.Get("MarketTrendLabel071", "偏多：");
    public static string PressuredGroupPrefix => UiMessages.Get("MarketTrendLabel072", "承压：");
    /// <summary>
    /// The nine stance labels (Label073 to Label081) are bare phrases. StanceDistributionPrefix is
    /// the colon-ended lead-in meant to precede them.
    /// </summary>
    public static string StanceBullishAdvance => UiMessages.Get("MarketTrendLabel073", "偏多推进");
    public static string StancePullbackBuildUp => UiMessages.Get("MarketTrendLabel074", "回踩蓄势");
    public static string StancePullbackUnsteady => UiMessages.Get("MarketTrendLabel075", "回踩未稳");
    public static string StanceWeakRebound => UiMessages.Get("MarketTrendLabel076", "弱势反抽");
    public static string StanceBullMomentumWeakening => UiMessages.Get("MarketTrendLabel077", "多头动能转弱");
    public static string StancePullbackPressured => UiMessages.Get("MarketTrendLabel078", "回踩承压");
    public static string StanceBearishDecline => UiMessages.Get("MarketTrendLabel079", "偏空下行");
    public static string StanceCriticalWatch => UiMessages.Get("MarketTrendLabel080", "临界观察");
    public static string StanceDirectionUnclear => UiMessages.Get("MarketTrendLabel081", "方向不明");
    public static string StanceDistributionPrefix => UiMessages.Get("MarketTrendLabel082", "走向分布：");
    /// <summary>
    /// The eight structure sentences, Label083 to Label090, are complete on their own. The suffix
    /// and prefix that follow are fragments meant to combine with them.
    /// </summary>
    public static string StructureBothGrowthAnchorsInChannel => UiMessages.Get("MarketTrendLabel083", "双成长锚已入下跌通道，宜观望");
    public static string StructureMajorIndexesInChannel => UiMessages.Get("MarketTrendLabel084", "主要指数处下跌通道，宜谨慎");
    public static string StructureSomeIndexesInChannel => UiMessages.Get("MarketTrendLabel085", "部分指数处下跌通道，分化中");
    public static string StructureGrowthAnchorsSplit => UiMessages.Get("MarketTrendLabel086", "成长锚破位分化，不宜一刀切");
    public static string StructureSupportBroken => UiMessages.Get("MarketTrendLabel087", "中长期支撑已破，宜谨慎");
    public static string StructureSomeBrokenOrInChannel => UiMessages.Get("MarketTrendLabel088", "部分指数破位或处通道");
    public static string StructureSupportHolds => UiMessages.Get("MarketTrendLabel089", "中长期支撑仍在，回踩观察");
    public static string StructureBullish => UiMessages.Get("MarketTrendLabel090", "结构偏多");
    /// <summary>
    /// This suffix starts with a full-width semicolon, so it is appended straight after a structure
    /// sentence with nothing in between.
    /// </summary>
    public static string StructureMisalignedSuffix => UiMessages.Get("MarketTrendLabel091", "；主结论偏多但结构未完全对齐，短线宜谨慎");
    public static string StructurePrefix => UiMessages.Get("MarketTrendLabel092", "结构：");
    /// <summary>
    /// Each breadth label is a two-word tag, while the two notes are full clauses with their own
    /// keys.
    /// </summary>
    public static string BreadthBullish => UiMessages.Get("MarketTrendLabel093", "广度偏多");
    public static string BreadthBearish => UiMessages.Get("MarketTrendLabel094", "广度偏空");
    public static string BreadthStalemate => UiMessages.Get("MarketTrendLabel095", "广度胶着");
    public static string BreadthLaggingNote => UiMessages.Get("MarketTrendLabel096", "广度尚未跟上，短线宜谨慎");
    public static string GrowthDownChannel => UiMessages.Get("MarketTrendLabel097", "成长下跌通道");
    public static string BroadMarketWashedOut => UiMessages.Get("MarketTrendLabel098", "大盘跌透");
    public static string BreadthLimitedReboundNote => UiMessages.Get("MarketTrendLabel099", "反弹广度有限，仍宜谨慎");
    public static string BrokenDown => UiMessages.Get("MarketTrendLabel100", "已破位");
    public static string InDownChannel => UiMessages.Get("MarketTrendLabel101", "下跌通道中");
    /// <summary>
    /// ToppedOutKeyword uses Label102, the last key in the numbered series.
    /// </summary>
    public static string ToppedOutKeyword => UiMessages.Get("MarketTrendLabel102", "见顶");
    /// <summary>
    /// The tab names use descriptive keys. FormatConclusionSummary writes its own section names
    /// into its template, for example "大盘指数" rather than "大盘走势", so renaming a tab does not change
    /// the summary.
    /// </summary>
    public static string TabMarket => UiMessages.Get("MarketTrendTabMarket", "大盘走势");
    public static string TabCatalog => UiMessages.Get("MarketTrendTabCatalog", "核心指数");
    public static string TabBoards => UiMessages.Get("MarketTrendTabBoards", "行业板块");
    public static string TabGlobal => UiMessages.Get("MarketTrendTabGlobal", "国际指数");

    /// <summary>
    /// The date arrives already formatted as a string, so CurrentCulture does not change how it
    /// looks. FormatHeader renders the same date with a space instead of a colon, under a different
    /// key.
    /// </summary>
    public static string FormatStatDateColon(string date) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendStatDateColon", "统计日：{0}"),
            date);

    /// <summary>
    /// The integer is formatted as passed, with no check here. 3 gives "数据滞后 3 天", and a negative
    /// value would show its minus sign.
    /// </summary>
    public static string FormatLagDays(int lagDays) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendLagDays", "数据滞后 {0} 天"),
            lagDays);

    /// <summary>
    /// As in FormatStatDateColon, the day is a ready-made string and is inserted unchanged.
    /// </summary>
    public static string FormatMarketDay(string marketDay) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendMarketDay", "行情日 {0}"),
            marketDay);

    /// <summary>
    /// nuance is appended right after the fixed text with no separator. Pass an empty string for no
    /// suffix, or a piece that carries its own leading punctuation, such as
    /// NuanceRelativelyStronger. Example: shortVane "科创" and nuance "、相对偏强" give
    /// "主线科创先稳住，宽基仍承压、相对偏强".
    /// </summary>
    public static string FormatThemeLeadFirstHold(string shortVane, string nuance) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendThemeLeadFirstHold", "主线{0}先稳住，宽基仍承压{1}"),
            shortVane,
            nuance);

    /// <summary>
    /// This template takes only the nuance, in slot {0}, because no theme name appears. For
    /// example, "、相对偏弱" gives "主线与宽基同承压、相对偏弱".
    /// </summary>
    public static string FormatThemeLeadPressured(string nuance) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendThemeLeadPressured", "主线与宽基同承压{0}"),
            nuance);

    /// <summary>
    /// This mirrors FormatThemeLeadPressured for the case where both sides hold. An empty nuance
    /// gives "主线与宽基同守住" with nothing after it.
    /// </summary>
    public static string FormatThemeLeadBothHold(string nuance) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendThemeLeadBothHold", "主线与宽基同守住{0}"),
            nuance);

    /// <summary>
    /// It takes the same argument order as FormatThemeLeadFirstHold, name first and nuance second.
    /// For example, "科创" and "" give "主线科创落后，宽基已守住".
    /// </summary>
    public static string FormatThemeLeadLags(string shortVane, string nuance) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendThemeLeadLags", "主线{0}落后，宽基已守住{1}"),
            shortVane,
            nuance);

    /// <summary>
    /// Only the nuance is filled in. "、相对偏强" gives "主线与宽基步调不一、相对偏强".
    /// </summary>
    public static string FormatThemeLeadDiverged(string nuance) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendThemeLeadDiverged", "主线与宽基步调不一{0}"),
            nuance);

    /// <summary>
    /// This is the no-data wording for a section title. It is a separate template from the counted
    /// form below, so callers choose between the two.
    /// </summary>
    public static string FormatSectionHeaderEmpty(string title) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendSectionHeaderEmpty", "{0}（无数据）"),
            title);

    /// <summary>
    /// A count of zero still gives "title（0）" here; for example, "行业板块" and 12 give "行业板块（12）". A
    /// translated template must keep its placeholders within the two arguments passed, because a
    /// {2} would make string.Format throw FormatException.
    /// </summary>
    public static string FormatSectionHeaderCount(string title, int count) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendSectionHeaderCount", "{0}（{1}）"),
            title,
            count);

    /// <summary>
    /// The date comes first and the lag second. For example, a lag of 3 produces "统计日 …（数据滞后 3
    /// 天，请核查扫描调度）". FormatStaleDetail takes these in the opposite order.
    /// </summary>
    public static string FormatHeaderStale(string date, int staleLagDays) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendHeaderStale", "统计日 {0}（数据滞后 {1} 天，请核查扫描调度）"),
            date,
            staleLagDays);

    /// <summary>
    /// This is the plain header without a lag note. It shares the "统计日 {0}" wording with the start
    /// of FormatHeaderStale but uses a separate key.
    /// </summary>
    public static string FormatHeader(string date) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendHeader", "统计日 {0}"),
            date);

    /// <summary>
    /// The body is inserted after the fixed prefix. A body that already starts with RegimePrefix
    /// would show the prefix twice.
    /// </summary>
    public static string FormatRegimeLine(string body) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendRegimeLine", "大势：{0}"),
            body);

    /// <summary>
    /// brokenName fills {0} and intactName fills {1}, so swapping the arguments reverses which
    /// index the sentence says has broken support.
    /// </summary>
    public static string FormatGrowthSplit(string brokenName, string intactName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "MarketTrendGrowthSplit",
                "成长内部分化：{0}已跌破中长期支撑，{1}尚未跌破；两边步调不一，不宜按全面转空或全面转多来做，短线宜谨慎。"),
            brokenName,
            intactName);

    /// <summary>
    /// lagDays comes first and tradeDate second, the reverse of FormatHeaderStale. A translation
    /// can reorder the placeholders, but the call order must stay as written.
    /// </summary>
    public static string FormatStaleDetail(int lagDays, string tradeDate) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "MarketTrendStaleDetail",
                "数据滞后 {0} 天（统计日 {1}），请检查 tvbot 行业走向扫描调度。"),
            lagDays,
            tradeDate);

    /// <summary>
    /// The four counts fill the sections in a fixed order. For example, 5, 8, 31 and 4 give
    /// "大盘指数（5） · 核心指数（8） · 行业板块（31） · 国际指数（4）".
    /// </summary>
    public static string FormatConclusionSummary(int indexCount, int catalogCount, int boardCount, int globalCount) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "MarketTrendConclusionSummary",
                "大盘指数（{0}） · 核心指数（{1}） · 行业板块（{2}） · 国际指数（{3}）"),
            indexCount,
            catalogCount,
            boardCount,
            globalCount);

    /// <summary>
    /// The leading words repeat StructureSomeBrokenOrInChannel under a separate key. With 2 and 6
    /// the result ends in "（2/6 破位）", and both counts are shown as passed.
    /// </summary>
    public static string FormatBrokenChannel(int brokenCount, int indexCount) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendBrokenChannel", "部分指数破位或处通道（{0}/{1} 破位）"),
            brokenCount,
            indexCount);

    /// <summary>
    /// The three family counters share one shape: label, a space, then the count. For example, 7
    /// gives "偏多族 7".
    /// </summary>
    public static string FormatBullishFamily(int count) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendBullishFamily", "偏多族 {0}"),
            count);

    /// <summary>
    /// This has the same shape as FormatBullishFamily; 0 gives "承压族 0" rather than being left out.
    /// </summary>
    public static string FormatBearishFamily(int count) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendBearishFamily", "承压族 {0}"),
            count);

    /// <summary>
    /// This counter completes the three family counters; each uses its own key, so their wording
    /// can differ per language.
    /// </summary>
    public static string FormatOtherFamily(int count) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("MarketTrendOtherFamily", "其它 {0}"),
            count);
}
