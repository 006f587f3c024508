/*
 * Holds three fixed option lists for the pick filters (13 investment styles, 13 tracked indices
 * and 31 themes) and resolves an id string to its entry. Each entry is built from an id, a display
 * text and further strings, and the matcher reads Id, Label and NameHints from these entries.
 * Lookups are ordinal and exact, and each one searches only its own list. The id "all", or a blank
 * id, stands for no filter and is not an entry in any list. Each list is built once with the class
 * and returned as the same read-only instance on every access.
 */
namespace Mivarel.Presentation
{
    /// <summary>挑选条件中的投资风格、跟踪指数与主题选项库。</summary>
    public static class FundSmartPickClassificationCatalog
    {
        /// <summary>
        /// Sentinel id meaning no restriction; only IsAllOrEmpty recognises it, so passing it to
        /// any TryGet method returns false.
        /// </summary>
        public const string AllId = "all";

        /// <summary>
        /// Resolves ids of the form "style-…" such as "style-short-bond"; an index or theme id
        /// passed here is not found, because each TryGet method scans only its own list.
        /// </summary>
        public static bool TryGetInvestStyle(string id, out FundSmartPickClassificationOption option)
        {
            // Example: for "style-index" the scan stops at the ninth InvestStyles entry and
            // returns it with true.
            return TryGet(InvestStyles, id, out option);
        }

        /// <summary>
        /// Tracked-index ids are mostly "idx-" plus a six-digit index code, for example
        /// "idx-000905", with a few named ones such as "idx-hsi" and "idx-a100"; the matcher passes
        /// this same id to the lookup's IsInTrackedIndex.
        /// </summary>
        public static bool TryGetTrackedIndex(string id, out FundSmartPickClassificationOption option)
        {
            // The option returned here is also what name matching uses when there is no lookup or
            // the lookup has no record, so only its label and hint strings then decide the match.
            return TryGet(TrackedIndices, id, out option);
        }

        /// <summary>
        /// Theme ids start with "theme-". Some strings appear under more than one option: "碳中和" is
        /// under both theme-carbon and theme-esg, and "科创50" appears in idx-000688 and also in the
        /// theme-star hints. As a result, one fund name can satisfy several options at once.
        /// </summary>
        public static bool TryGetSectorTheme(string id, out FundSmartPickClassificationOption option)
        {
            // Some theme hints are short single words such as "量化" or "消费", so under the matcher's
            // substring test a name containing "沪深300量化" satisfies both idx-000300 (through
            // "沪深300") and theme-quant (through "量化").
            return TryGet(SectorThemes, id, out option);
        }

        /// <summary>
        /// True for null, "", whitespace-only text such as "  ", and the exact text "all"; "ALL" or
        /// " all " are not treated as the sentinel, so they go on to a normal lookup, which then
        /// fails.
        /// </summary>
        public static bool IsAllOrEmpty(string id)
        {
            // A blank id counts as "all" without any list being searched; the sentinel comparison
            // is ordinal, the same way TryGet compares ids.
            return string.IsNullOrWhiteSpace(id)
                   || string.Equals(id, AllId, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Linear search shared by the three public lookups; the lists hold at most 31 entries, so
        /// one scan per call is cheap. Ids within each list are distinct, so the first hit is the
        /// only possible hit.
        /// </summary>
        private static bool TryGet(System.Collections.Generic.IReadOnlyList<FundSmartPickClassificationOption> catalog,
            string id, out FundSmartPickClassificationOption option)
        {
            foreach (var item in catalog)
            {
                // Ordinal comparison with no case folding and no trimming, so "Style-Index" or
                // "style-index " misses.
                if (string.Equals(item.Id, id, System.StringComparison.Ordinal))
                {
                    // Hands out the list's own instance, not a copy, so every caller asking for
                    // the same id gets the same option object.
                    option = item;
                    return true;
                }
            }

            // On a miss the out value is null, so callers must test the return value before using
            // option; the matcher treats a miss like "all" and lets every row through.
            option = null;
            return false;
        }

        /// <summary>投资风格选项，不含「全部」。</summary>
        public static System.Collections.Generic.IReadOnlyList<FundSmartPickClassificationOption> InvestStyles { get; } =
            [
                new FundSmartPickClassificationOption("style-large-balance", "大盘平衡型", "大盘平衡"),
                new FundSmartPickClassificationOption("style-large-value", "大盘价值型", "大盘价值"),
                new FundSmartPickClassificationOption("style-large-growth", "大盘成长型", "大盘成长"),
                new FundSmartPickClassificationOption("style-ipo-plus", "新股增强型", "新股增强", "打新"),
                new FundSmartPickClassificationOption("style-mid-balance", "中盘平衡型", "中盘平衡"),
                new FundSmartPickClassificationOption("style-mid-value", "中盘价值型", "中盘价值"),
                new FundSmartPickClassificationOption("style-mid-growth", "中盘成长型", "中盘成长"),
                new FundSmartPickClassificationOption("style-equity-plus", "股票增强型", "股票增强", "指增"),
                new FundSmartPickClassificationOption("style-index", "指数型", "指数型", "指数基金"),
                new FundSmartPickClassificationOption("style-income", "收益型", "收益型"),
                new FundSmartPickClassificationOption("style-short-bond", "短债型", "短债"),
                new FundSmartPickClassificationOption("style-plain-bond", "普通债券型", "普通债券"),
                new FundSmartPickClassificationOption("style-balance", "平衡型", "平衡型")
            ];

        /// <summary>跟踪指数选项，不含「全部」。</summary>
        public static System.Collections.Generic.IReadOnlyList<FundSmartPickClassificationOption> TrackedIndices { get; } =
            [
                new FundSmartPickClassificationOption("idx-000300", "沪深300",
                    "沪深300", "沪深300增强", "沪深300增", "沪深300指数", "沪深300发起", "沪深300MIVAREL", "沪深300LOF",
                    "沪深300量化", "沪深300指增", "沪深300增强ETF", "HS300", "HS300增强", "000300", "300增强",
                    "300量化增强", "300指数增强", "300指增", "300量化增", "300MIVAREL", "300LOF", "国泰300", "大成300"),
                new FundSmartPickClassificationOption("idx-000016", "上证50",
                    "上证50", "上证五十", "上证50增强", "000016"),
                new FundSmartPickClassificationOption("idx-000905", "中证500",
                    "中证500", "中证500增强", "中证500增", "中证500指数", "中证500智选", "中证500量化", "ZZ500", "000905",
                    "500增强", "500量化增强", "500指数增强", "500指增强", "500基强", "500增强ETF", "500增强LOF",
                    "500低波", "500低波动", "500等权", "500质量成长", "500现金流", "500价值", "500成长", "500LOF", "500MIVAREL"),
                new FundSmartPickClassificationOption("idx-000852", "中证1000",
                    "中证1000", "中证1000增强", "中证1000增", "中证1000指", "中证1000指数", "中证一千", "000852",
                    "1000增强", "1000增", "1000指数", "1000增强ETF", "1000增强LOF", "中1000"),
                new FundSmartPickClassificationOption("idx-000906", "中证800",
                    "中证800", "中证800增强", "中证800指数", "000906", "800红利", "800红利低波", "800价值",
                    "800现金流", "800现金", "现金流800", "现金流ETF800", "自由现金流800"),
                new FundSmartPickClassificationOption("idx-000922", "中证红利",
                    "中证红利", "中证红利100", "中证红利ETF", "红利指数", "000922", "红利低波", "红利低波100", "红利低波动",
                    "红利100", "红利ETF", "红利质量", "红利价值"),
                new FundSmartPickClassificationOption("idx-399006", "创业板指",
                    "创业板指", "创业板增强", "创业板指数", "399006", "创业板指增", "创业板综指增", "创业板增强ETF",
                    "创业板增强LOF", "创综指增强", "创综增强", "创综指增", "创业综增", "创业综指增", "创业综指增强",
                    "创业增强", "创业板量化"),
                new FundSmartPickClassificationOption("idx-000688", "科创50",
                    "科创50", "科创板50", "科创50增强", "000688"),
                new FundSmartPickClassificationOption("idx-930050", "中证A50",
                    "中证A50", "A50", "A50MIVAREL", "中证A50MIVAREL"),
                new FundSmartPickClassificationOption("idx-a100", "中证A100",
                    "中证A100", "A100", "A100MIVAREL", "A100LOF", "A100指数",
                    "中证100A", "中证100C", "中证100D", "中证100E", "中证100指数", "中证100MIVAREL", "中证100LOF"),
                new FundSmartPickClassificationOption("idx-hsi", "恒生指数",
                    "恒生", "HSI", "恒生指数", "恒生指数基金"),
                new FundSmartPickClassificationOption("idx-ndx", "纳斯达克100",
                    "纳斯达克100", "纳斯达克", "纳指100", "纳指", "NDX", "Nasdaq", "纳指ETF", "纳指科技", "纳指生物科技",
                    "纳指100MIVAREL", "纳指100发起"),
                new FundSmartPickClassificationOption("idx-spx", "标普500",
                    "标普500", "标普", "S&P", "SPX", "标普指数", "标普指数基金")
            ];

        /// <summary>主题选项，不含「全部」。</summary>
        public static System.Collections.Generic.IReadOnlyList<FundSmartPickClassificationOption> SectorThemes { get; } =
            [
                new FundSmartPickClassificationOption("theme-pharma", "医药主题基金",
                    "医药主题", "医药", "生物医药", "医药生物", "医药卫生", "医药生物科技", "医药100", "医药50", "医药ETF", "医药LOF",
                    "创医药", "港股医药", "港股通医药", "科创医药", "中证医药", "医疗创新"),
                new FundSmartPickClassificationOption("theme-medical", "医疗主题基金",
                    "医疗主题", "医疗", "医疗器械", "医疗健康", "医疗服务", "医疗设备", "医疗保健", "医疗ETF", "医疗创新",
                    "中证医疗", "港股通医疗", "港股医疗", "恒生医疗", "医保", "全球医保", "保健", "标普保健",
                    "精准医疗", "精准医", "互联医疗", "互联医"),
                new FundSmartPickClassificationOption("theme-bank", "银行主题基金",
                    "银行主题", "银行", "中证银行", "香港银行", "银行ETF", "银行LOF", "银行指数", "银行龙头", "银行基金", "银行AH"),
                new FundSmartPickClassificationOption("theme-nonbank", "非银金融主题基金",
                    "非银金融", "非银", "港股通非银", "券商", "证保", "证券保险", "证券公司", "证券指数",
                    "证券ETF", "证券LOF", "券商ETF", "券商LOF", "证保LOF", "证券基金", "券商基金", "保险主题", "中证保险",
                    "保险ETF", "保险LOF", "证券", "保险"),
                new FundSmartPickClassificationOption("theme-finance-realty", "金融地产主题基金",
                    "金融地产", "金融地产ETF", "地产", "地产ETF", "地产LOF", "地产基金", "地产指数", "房地产", "房地产ETF",
                    "房地产LOF", "房地产指数", "美国房地产"),
                new FundSmartPickClassificationOption("theme-food", "食品饮料主题基金",
                    "食品饮料", "食品饮料主题", "食品饮料ETF", "食品ETF", "食品指数", "白酒", "中证白酒", "白酒基金", "白酒ETF", "白酒指数", "酒ETF", "鹏华酒"),
                new FundSmartPickClassificationOption("theme-tmt", "TMT主题基金", "TMT"),
                new FundSmartPickClassificationOption("theme-defense", "国防军工主题基金",
                    "国防军工", "军工", "国防", "空天军工", "航天军工", "中航军工", "军工ETF", "军工LOF", "国防ETF", "国防LOF"),
                new FundSmartPickClassificationOption("theme-carbon", "碳中和基金",
                    "碳中和", "碳中和主题", "碳中和混合", "碳中和混", "碳中和ETF", "碳中和联接", "碳中和ETF联", "碳中和龙头",
                    "碳中和债", "碳中和一年债"),
                new FundSmartPickClassificationOption("theme-commodity", "大宗商品主题基金",
                    "大宗商品", "大宗商品ETF", "大宗商品LOF", "有色", "有色金属", "工业有色", "有色ETF", "有色LOF", "有色矿业", "钢铁",
                    "钢铁ETF", "钢铁LOF", "钢铁行业", "煤炭", "煤炭ETF", "煤炭LOF", "煤炭等权", "煤炭龙头", "油气",
                    "油气ETF", "资源", "资源ETF", "资源LOF", "A股资源", "矿业", "矿业ETF", "材料ETF"),
                new FundSmartPickClassificationOption("theme-esg", "ESG主题基金",
                    "ESG", "ESG责任", "ESG投资", "ESG主题", "ESG可持续", "ESG300", "180ESG", "可持续", "可持续发展", "环保",
                    "环保产业", "节能环保", "中证环保", "环保ETF", "环保主题", "环保LOF", "生态环境", "低碳", "低碳经济",
                    "低碳生活", "低碳环保", "低碳投资", "低碳ETF", "碳中和", "美丽中国", "绿色电力", "绿电", "绿色能源",
                    "绿色主题", "绿色领先", "绿电ETF", "绿色电力ETF", "社会责任", "责任投资", "责任ETF", "优质治理", "治理ETF", "180治理", "央企ESG"),
                new FundSmartPickClassificationOption("theme-semi", "半导体芯片主题基金", "半导体芯片", "半导体", "芯片"),
                new FundSmartPickClassificationOption("theme-consume", "消费主题基金", "消费主题", "消费"),
                new FundSmartPickClassificationOption("theme-newenergy", "新能源主题基金", "新能源"),
                new FundSmartPickClassificationOption("theme-manufacture", "制造主题基金", "制造主题", "高端装备"),
                new FundSmartPickClassificationOption("theme-software", "计算机软件主题基金", "计算机软件", "软件"),
                new FundSmartPickClassificationOption("theme-cyclical", "周期资源主题基金", "周期资源"),
                new FundSmartPickClassificationOption("theme-star", "科创板基金",
                    "科创板", "科创", "科技创新", "科锐创新", "科创50", "科创100", "科创200", "科创综指", "科综指", "科综", "创综", "创综指",
                    "上证科创", "上证科综", "科创主题", "科创精选", "科创指增强", "科创AI", "科综增强", "科创芯片", "科创创业", "科创新能源", "科创新材",
                    "科创新源", "科创50MIVAREL", "科创100MIVAREL", "科创200MIVAREL", "科创芯片ETF", "科创AIETF", "科创综指ETF", "科创新材ETF"),
                new FundSmartPickClassificationOption("theme-chinext", "创业板基金",
                    "创业板基金", "创业板", "创业板ETF", "创业板联接", "创业板指数", "创业板指", "创业板50", "创业板200", "创业板300",
                    "创业板增强", "创业板指增", "创业板大盘", "创业板2年", "创业板发起", "创业板量化", "创业板综", "创业板软件",
                    "创业板算力", "创业板成长", "创业板价值", "创业板新能", "创业板新能源", "创业板定开", "创业板LOF", "创业ETF", "创业50", "创业大盘", "创50", "创100", "创200",
                    "创综指", "创综增强", "创成长", "创低波", "创精选", "创科技", "创中盘", "创业AI", "创业新能", "创业新能源", "创业医药",
                    "创医药", "创业增强", "创业综合", "创业综", "创业综指", "创业综增", "创业综指增", "创业综指增强", "创金融科技",
                    "创综指增强", "创综指增", "创业板综指增", "创业板增强ETF", "创业板增强LOF", "创业定开", "创业两年", "诺安创业"),
                new FundSmartPickClassificationOption("theme-bse", "北交所主题基金",
                    "北交所", "北交所精选", "北交所慧选", "北证", "北证50", "北证50指数", "北证50增强", "北证50发起", "北证50成份",
                    "北证50指数增", "北证50增强发"),
                new FundSmartPickClassificationOption("theme-neq", "新三板主题基金",
                    "新三板", "三板", "三板成指", "三板做市", "新三板做市", "新三板精选", "精选层", "东方红启航", "东方红启兴", "东方红启盛",
                    "东方红启程", "富国新活力", "富国新机遇", "华泰保兴", "南方创新精选"),
                new FundSmartPickClassificationOption("theme-hk-connect", "港股通基金", "港股通"),
                new FundSmartPickClassificationOption("theme-sh-hk-sz", "沪港深基金",
                    "沪港深", "沪港深通", "沪深港", "沪港深精选", "沪港深混合", "沪港深混", "沪港深股票", "沪港深300", "沪港深500",
                    "沪港深ETF", "沪港深科技", "沪港深医药", "沪港深消费", "沪港深互联网", "沪港深龙头", "沪港深核心", "沪港深价值"),
                new FundSmartPickClassificationOption("theme-hk-mutual", "香港互认基金", "香港互认", "互认"),
                new FundSmartPickClassificationOption("theme-pension", "养老目标基金",
                    "养老目标", "养老", "目标养老", "养老FOF", "养老(FOF)", "稳健养老", "平衡养老", "积极养老", "保守养老", "养老1年", "养老3年", "养老5年",
                    "中欧预见", "易方达汇诚", "易方达汇智", "易方达汇康", "易方达汇裕", "易方达汇悦", "易方达汇欣",
                    "华夏福源", "华夏福泽", "国泰善吾", "国泰善元", "国泰民安", "东方红颐和", "东方红颐安",
                    "银华尊和", "银华尊颐", "银华尊尚", "招商和惠", "招商和享", "招商和悦", "交银安享",
                    "建信优享进取", "建信优享稳健", "建信添福悠享", "万家聚优", "永赢恒欣", "华商嘉逸", "华商嘉悦",
                    "泰康福安", "泰康福泰", "泰康福泽", "长信颐天", "长信颐和", "长信颐年", "民生康宁", "博时颐泽", "国寿严选"),
                new FundSmartPickClassificationOption("theme-quant", "公募量化基金", "公募量化", "量化"),
                new FundSmartPickClassificationOption("theme-smart-beta", "SmartBeta基金",
                    "SmartBeta", "Smart Beta", "智能贝塔", "智贝塔", "红利低波", "红利低波动", "低波红利", "低波动", "低波100", "低波50", "低波ETF",
                    "红利质量", "红利价值", "高股息低波", "高股息", "基本面", "基本面50", "基本面120", "基强", "等权", "等权重",
                    "质量成长", "质量ETF", "沪深300质量", "价值ETF", "价值指数", "大盘价值", "中证价值", "价值领先", "300价值", "500价值",
                    "500成长", "500质量", "沪深300价值", "红利ETF", "红利100", "红利50", "红利指数", "国企红利", "央企红利", "港股红利",
                    "消费红利", "港股低波"),
                new FundSmartPickClassificationOption("theme-alt", "另类投资基金",
                    "另类投资", "另类", "绝对收益", "对冲", "对冲套利", "对冲策略", "量化对冲", "量化绝对", "阿尔法", "豆粕", "饲料豆粕",
                    "能源化工", "有色ETF", "黄金", "黄金ETF", "黄金联接", "黄金产业", "黄金股", "贵金属", "白银", "白银期货", "白银LOF"),
                new FundSmartPickClassificationOption("theme-cbond", "可转债基金",
                    "可转债", "转债", "可转债债券", "可转债增强", "可转债优选", "可转债精选", "可转债ETF", "转债ETF", "转债债券"),
                new FundSmartPickClassificationOption("theme-gold", "黄金主题基金",
                    "黄金主题", "黄金", "贵金属", "上海金", "黄金ETF", "黄金期货", "黄金易", "金ETF", "金etf", "白银", "黄金LOF"),
                new FundSmartPickClassificationOption("theme-ncd", "同业存单基金", "同业存单")
            ];
    }
}
