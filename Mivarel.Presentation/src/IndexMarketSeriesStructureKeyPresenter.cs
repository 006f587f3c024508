/*
 * Appends a fingerprint of each indicator line to a shared StringBuilder as "|prefix
 * index:points:firstActive:first:last:width:dashed", with dashed written as 1 or 0. Two keys match
 * only when every series agrees field by field and in the same order.
 */
using System.Text;

namespace Mivarel.Presentation;

/// <summary>指标线结构指纹拼接。</summary>
public static class IndexMarketSeriesStructureKeyPresenter
{
    public static void AppendSeries(
        StringBuilder sb,
        string prefix,
        IReadOnlyList<(int PointCount, int FirstActiveIndex, double FirstValue, double LastValue, int LineWidth, bool IsDashed)> seriesList)
    {
        for (var i = 0; i < seriesList.Count; i++)
        {
            var s = seriesList[i];
            sb.Append('|').Append(prefix).Append(i).Append(':')
                .Append(s.PointCount).Append(':')
                .Append(s.FirstActiveIndex).Append(':')
                .Append(s.FirstValue).Append(':')
                .Append(s.LastValue).Append(':')
                .Append(s.LineWidth).Append(':')
                .Append(s.IsDashed ? 1 : 0);
        }
    }
}
