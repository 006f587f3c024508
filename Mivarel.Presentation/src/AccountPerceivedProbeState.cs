using System.Diagnostics;

namespace Mivarel.Presentation;

/// <summary>
/// 观感计时探针状态：记录观感类目、自绘来源与秒表，并通过 <see cref="TryArmOnce"/> 保证只闭合一次。
/// </summary>
public sealed class AccountPerceivedProbeState
{
    private Stopwatch? _stopwatch;

    /// <summary>观感类目：<c>first_paint</c> 或 <c>full_reload</c>。</summary>
    public string Kind { get; set; } = string.Empty;

    /// <summary>上次自绘来源标签（如 <c>last_good</c>）；无自绘时为空字符串。</summary>
    public string PaintedFrom { get; set; } = string.Empty;

    /// <summary>TryArmOnce 置位后为真；在解除前禁止再次 TryArmOnce 成功。</summary>
    public bool Armed { get; set; }

    /// <summary>开始计时：<paramref name="kind"/> 与 <paramref name="paintedFrom"/> 为 null 时记为空字符串。</summary>
    public void Begin(string kind, string paintedFrom)
    {
        Kind = kind ?? string.Empty;
        PaintedFrom = paintedFrom ?? string.Empty;
        // Begin replaces any running stopwatch and leaves Armed as it was.
        _stopwatch = Stopwatch.StartNew();
    }

    /// <summary>尝试置位闭合权；已置位返回 false。</summary>
    public bool TryArmOnce()
    {
        if (Armed)
        {
            return false;
        }

        Armed = true;
        return true;
    }

    /// <summary>
    /// 解除 <see cref="Armed"/>，读取秒表已用毫秒（无秒表时为 -1）并丢弃秒表引用；标签保持不变。
    /// </summary>
    public long CaptureElapsedAndDisarm()
    {
        Armed = false;
        // -1 means Begin was never called or the time was already captured, so a second capture
        // without a new Begin returns -1.
        var elapsed = _stopwatch?.ElapsedMilliseconds ?? -1;
        _stopwatch = null;
        return elapsed;
    }

    /// <summary>清空全部观感字段，含秒表引用与 Armed。</summary>
    public void Clear()
    {
        // Unlike CaptureElapsedAndDisarm, Clear also resets Kind and PaintedFrom.
        Kind = string.Empty;
        PaintedFrom = string.Empty;
        Armed = false;
        _stopwatch = null;
    }
}
