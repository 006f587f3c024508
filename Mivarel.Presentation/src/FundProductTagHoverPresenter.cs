/*
 * Builds a hover tooltip for a fund's product tags by reusing the trend tag label builder and
 * joining its labels. It returns null rather than an empty string when no label comes back.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>基金产品标签 hover 提示文案。</summary>
public static class FundProductTagHoverPresenter
{
    /// <summary>标签提示分隔符。</summary>
    public const string LabelSeparator = " · ";

    /// <summary>多标签用 " · " 拼接；无标签返回 null。</summary>
    public static string? FormatTooltip(FundTagSnapshot? snapshot, string? resolvedIndexName = null)
    {
        // Null is passed for the two middle arguments, so only the snapshot and the resolved index
        // name shape the labels.
        var labels = FundDetailTrendTagPresenter.BuildLabels(snapshot, null, null, resolvedIndexName);
        if (labels.Count == 0)
        {
            return null;
        }

        return string.Join(LabelSeparator, labels);
    }
}
