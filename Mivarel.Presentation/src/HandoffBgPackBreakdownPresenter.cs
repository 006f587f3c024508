using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// handoff 后台 pack 拆分耗时 + 分段分配的诊断日志文案（纯文本格式化，无 UI / IO）。
///
/// 先按 project/backfill/merge/prune/display 五段把 alloc 字节数转 MB（分母 1048576，F2 格式），拼接为
/// <c>allocMbBySeg=[project=…,backfill=…,…]</c>，再把它拼接进 <c>[iso] bg-pack breakdown
/// project=…backfill=…merge=…prune=…display=… navLookupDone=&lt;bool&gt; allocMb=… allocKind=perThread &lt;allocMbBySeg&gt;</c>。
/// </summary>
public static class HandoffBgPackBreakdownPresenter
{
    /// <summary>
    /// 构建 bg-pack breakdown 单行日志文案：
    /// <c>[iso] bg-pack breakdown project=Pp backfill=Pb merge=Pm prune=Pr display=Pd navLookupDone=&lt;bool&gt; allocMb=Pa allocKind=perThread allocMbBySeg=[project=1.23,backfill=0.45,merge=2.10,prune=0.12,display=0.89]</c>。
    ///
    /// 字段顺序：projectMs → backfillMs → mergeMs → pruneMs → displayMs
    /// → navLookupDone → allocMb → allocKind → allocMbBySeg。
    /// </summary>
    public static string Build(
        long projectMs,
        long backfillMs,
        long mergeMs,
        long pruneMs,
        long displayMs,
        bool navLookupDone,
        long allocBytes,
        long projectAlloc,
        long backfillAlloc,
        long mergeAlloc,
        long pruneAlloc,
        long displayAlloc,
        string isoNow)
    {
        // Bytes are divided by 1048576 to get MB. For example, 1572864 bytes prints as 1.50.
        double allocMb = allocBytes / (1024.0 * 1024.0);
        // Each segment uses the same F2 MB conversion with the invariant culture, so the decimal
        // separator is always ".".
        string allocByPack = string.Create(
            CultureInfo.InvariantCulture,
            $"allocMbBySeg=[project={projectAlloc / (1024.0 * 1024.0):F2},backfill={backfillAlloc / (1024.0 * 1024.0):F2},"
            + $"merge={mergeAlloc / (1024.0 * 1024.0):F2},prune={pruneAlloc / (1024.0 * 1024.0):F2},display={displayAlloc / (1024.0 * 1024.0):F2}]");
        // navLookupDone prints as True or False.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[{isoNow}] bg-pack breakdown project={projectMs} backfill={backfillMs} merge={mergeMs} prune={pruneMs} "
            + $"display={displayMs} navLookupDone={navLookupDone} allocMb={allocMb:F2} allocKind=perThread {allocByPack}");
    }
}
