/*
 * Holds a fixed, ordered list of fund code and name pairs that callers read through GetSeeds.
 */
namespace Mivarel.Presentation;

public sealed record LegacyBoardFallbackFundSeed(string Code, string Name);

public static class LegacyBoardFallbackFundSeedProvider
{
    /// <summary>
    /// Codes are six-digit strings kept as text so that leading zeros such as in "001665" survive;
    /// entries stay in the order written here.
    /// </summary>
    private static readonly LegacyBoardFallbackFundSeed[] Seeds =
    [
        new("022028", "京管泰富科技驱动混合A"),
        new("561910", "招商中证电池主题ETF"),
        new("562880", "嘉实中证电池主题ETF"),
        new("001665", "平安鑫安混合C"),
        new("001664", "平安鑫安混合A"),
        new("159796", "汇添富中证电池主题ETF"),
        new("007049", "平安鑫安混合"),
        new("018827", "鑫元科技创新混合A"),
        new("020588", "景顺长城成长机遇混合C"),
        new("018822", "鑫元科技创新混合C"),
        new("020587", "景顺长城成长机遇混合A"),
        new("561160", "富国中证电池主题ETF"),
        new("161606", "融通行业景气混合A"),
        new("009277", "融通行业景气混合C"),
        new("159566", "易方达国证新能源电池ETF"),
        new("005983", "摩根核心精选股票A"),
        new("014937", "摩根核心精选股票C"),
        new("015075", "摩根卓越制造股票C"),
        new("001126", "摩根卓越制造股票A"),
        new("017823", "富国中证电池主题ETF发起联接A"),
        new("017222", "富国中证电池主题ETF发起联接C"),
        new("018926", "南方中证电池主题指数发起A"),
        new("018927", "南方中证电池主题指数发起C"),
        new("013175", "海富通碳中和混合A"),
        new("013176", "海富通碳中和混合C"),
        new("002168", "嘉实智能汽车股票"),
        new("015998", "大成中证电池主题指数发起联接A"),
        new("015997", "大成中证电池主题指数发起联接C"),
        new("159755", "广发国证新能源车电池ETF"),
        new("159757", "景顺长城国证新能源车电池ETF"),
        new("560880", "华安新能车电池ETF")
    ];

    /// <summary>
    /// Every call returns the same array instance behind a read-only interface; nothing is copied
    /// or rebuilt.
    /// </summary>
    public static IReadOnlyList<LegacyBoardFallbackFundSeed> GetSeeds()
    {
        return Seeds;
    }
}
