namespace Mivarel.Presentation;

/// <summary>
/// 诊断日志单活动文件轮转：
/// <list type="bullet">
/// <item>上限 <see cref="MaxFileBytes"/> 字节（8 MiB）。</item>
/// <item>写入前若（当前长度＋本次 UTF-8 字节数）将超上限，则把当前文件 rename 为
/// <c>&lt;file&gt;.yyyyMMdd_HHmmss</c>，再新建活动文件写入。</item>
/// </list>
/// </summary>
public static class AppDiagLogRotationPresenter
{
    /// <summary>
    /// 8 × 1024 × 1024 = 8,388,608 bytes.
    /// </summary>
    public const long MaxFileBytes = 8L * 1024 * 1024;

    public static bool ShouldRotate(
        long currentLength,
        int upcomingUtf8ByteCount,
        long maxFileBytes)
    {
        // A non-positive limit disables rotation.
        if (maxFileBytes <= 0)
        {
            return false;
        }

        // An empty or missing file is never rotated, so a single line larger than the limit is
        // still written to a fresh file.
        if (currentLength <= 0)
        {
            return false;
        }

        // Negative byte counts are treated as zero. Example: 8,388,600 existing plus 10 new bytes
        // exceeds 8,388,608 and rotates.
        var upcoming = Math.Max(0, upcomingUtf8ByteCount);
        return currentLength + upcoming > maxFileBytes;
    }

    /// <summary>
    /// rename 目标路径：<c>&lt;active&gt;.yyyyMMdd_HHmmss</c>（秒级后缀）。
    /// </summary>
    public static string BuildArchivePath(string activePath, DateTimeOffset stamp)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(activePath);
        // Seconds resolution means two rotations within the same second produce the same archive
        // path.
        return activePath + "." + stamp.ToString("yyyyMMdd_HHmmss");
    }
}
