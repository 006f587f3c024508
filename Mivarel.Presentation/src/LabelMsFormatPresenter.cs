using System.Text;

namespace Mivarel.Presentation;

/// <summary>
/// Formats child timings as space-separated <c>label=ms</c> pairs and sums non-negative timings.
/// 将子项耗时格式化为以空格分隔的 <c>label=ms</c> 对，并累加非负耗时。
/// </summary>
public static class LabelMsFormatPresenter
{
    /// <summary>
    /// Pairs labels with timings by position; a label with no matching timing prints -1, and extra
    /// timings are ignored. Example: labels [a,b], childMs [5] gives "a=5 b=-1".
    /// </summary>
    public static string Format(IReadOnlyList<string> labels, IReadOnlyList<long> childMs)
    {
        StringBuilder sb = new();
        for (int i = 0; i < labels.Count; i++)
        {
            if (i > 0) sb.Append(' ');
            sb.Append(labels[i]).Append('=').Append(i < childMs.Count ? childMs[i] : -1L);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Negative entries (such as the -1 placeholder) are skipped so they do not reduce the total;
    /// an empty list sums to 0.
    /// </summary>
    public static long SumNonNegative(IReadOnlyList<long> childMs)
    {
        long s = 0;
        foreach (var m in childMs)
            if (m >= 0) s += m;
        return s;
    }
}

/// <summary>
/// Parses the leading number from a NAV text like <c>"1.2345/-"</c> or <c>"1.2345"</c>.
/// 从净值文本（如 <c>"1.2345/-"</c> 或 <c>"1.2345"</c>）中解析首个数值。
/// </summary>
public static class LatestNavTextPresenter
{
    public static bool TryParse(string navText, out double value)
    {
        value = 0;
        if (string.IsNullOrWhiteSpace(navText)) return false;

        // Only the text before the first '/' is parsed, so "1.2345/-" yields 1.2345; a string with
        // no '/' is parsed whole.
        string head = navText.Split('/')[0].Trim();
        // Invariant culture keeps '.' as the decimal separator whatever the user's locale; on
        // failure TryParse leaves value at 0.
        return double.TryParse(
            head,
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out value);
    }
}

/// <summary>
/// Latest-result-wins helper for async UI rendering.
/// <para>
/// Each issued request captures a generation number; when the request completes,
/// callers check <see cref="IsCurrent"/> before applying results to the UI.
/// Later requests atomically bump the internal generation via <see cref="Next"/>,
/// turning stale completions into no-ops without extra locking in the UI thread.
/// </para>
/// <para>
/// 异步 UI 渲染“后到胜出”辅助类。
/// <br/>
/// 每个发起的请求都会捕获一个代号；请求完成后，调用方在应用到 UI 前检查 <see cref="IsCurrent"/>。
/// 后发起的请求通过 <see cref="Next"/> 原子递增内部代号，让旧的完成变为空操作，无需额外的 UI 线程锁。
/// </para>
/// </summary>
public sealed class LatestWinsToken
{
    /// <summary>
    /// Read with Volatile and changed only through Interlocked, so completions on other threads see
    /// the latest generation.
    /// </summary>
    private long _generation;

    /// <summary>Current generation. The most recently issued request has this value.</summary>
    /// <summary>当前代号。最近发起的请求持有该值。</summary>
    public long Current => Volatile.Read(ref _generation);

    /// <summary>Bump the generation and return the new value for the issuing request.</summary>
    /// <summary>递增代号并返回发起请求使用的新值。</summary>
    public long Next() => Interlocked.Increment(ref _generation);

    /// <summary>True when the captured generation matches the latest issued request.</summary>
    /// <summary>当捕获的代号与最近发起的请求一致时返回 true。</summary>
    public bool IsCurrent(long generation) => generation == Volatile.Read(ref _generation);

    /// <summary>
    /// Invalidate any in-flight request without issuing a new one
    /// (for example when the UI is going to ignore/supersede the pending result).
    /// <para>
    /// 不发起新请求的情况下使任何进行中的请求失效
    /// （例如 UI 即将忽略/覆盖尚未完成的结果）。
    /// </para>
    /// </summary>
    public void Invalidate() => Interlocked.Increment(ref _generation);
}
