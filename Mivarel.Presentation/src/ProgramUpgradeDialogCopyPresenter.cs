using System;

namespace Mivarel.Presentation;

/// <summary>
/// 应用内升级对话框文案与格式化（纯函数、不触网）。
/// </summary>
public static class ProgramUpgradeDialogCopyPresenter
{
    /// <summary>确认框主按钮。</summary>
    public const string PrimaryUpdateNow = "立即更新";

    /// <summary>
    /// manifest.version 为空时的占位。
    /// </summary>
    public const string FallbackLatestVersion = "新版本";

    /// <summary>非强制确认框 Title。</summary>
    public const string PromptTitleOptional = "发现新版本";

    /// <summary>强制确认框 Title。</summary>
    public const string PromptTitleForce = "必须更新后才能继续";

    /// <summary>非强制确认框次按钮。</summary>
    public const string SecondaryLater = "稍后";

    /// <summary>强制确认框次按钮。</summary>
    public const string SecondaryExit = "退出程序";

    /// <summary>确认框 Options 内提示「更新包」行首。</summary>
    public const string PackageModeLabel = "更新包";

    /// <summary>下载 UI Title。</summary>
    public const string DownloadingTitle = "正在更新";

    /// <summary>校验阶段 Status 文案。</summary>
    public const string VerifyingStatus = "校验并准备安装…";

    /// <summary>用户取消 update 后 Status 行。</summary>
    public const string Cancelled = "已取消";

    /// <summary>update 异常收尾 Title。</summary>
    public const string FailureTitle = "更新失败";

    /// <summary>用完整包重试按钮文案。</summary>
    public const string PrimaryRetryFullPackage = "用完整包重试";

    /// <summary>确定按钮。</summary>
    public const string PrimaryOk = "确定";

    /// <summary>网络错误回退文案。</summary>
    public const string NetworkErrorFallback = "网络错误";

    /// <summary>检查更新失败 Title。</summary>
    public const string CheckFailedTitle = "检查更新失败";

    /// <summary>已是最新 Title。</summary>
    public const string AlreadyLatestTitle = "已是最新";

    /// <summary>没有可用的完整更新包地址时的文案。</summary>
    public const string NoFullPackageUrl = "没有可用的完整更新包地址。";

    /// <summary>缺失升级器侧车 <c>etfupdate_winui.exe</c> 文案。</summary>
    public const string MissingUpdaterExe =
        "缺少升级器 etfupdate_winui.exe，请使用完整安装包。";

    /// <summary>格式：<c>当前版本 {current}，无需更新。</c></summary>
    public static string FormatAlreadyLatestBody(string currentVersion)
        => $"当前版本 {currentVersion}，无需更新。";

    /// <summary>确认框 Title。</summary>
    public static string PromptTitle(bool force) => force ? PromptTitleForce : PromptTitleOptional;

    /// <summary>确认框次按钮。</summary>
    public static string SecondaryAction(bool force) => force ? SecondaryExit : SecondaryLater;

    /// <summary>
    /// latest 为 null / 空 / 全空白 时回退 <see cref="FallbackLatestVersion"/>；否则 Trim。
    /// </summary>
    public static string ResolveLatestVersion(string? latest)
    {
        // Returns the trimmed value so surrounding whitespace in the manifest version never shows
        // in the dialog text.
        if (!string.IsNullOrWhiteSpace(latest))
            return latest.Trim();
        return FallbackLatestVersion;
    }

    /// <summary>格式：<c>当前版本 {current} → 最新 {latest}</c>。</summary>
    public static string FormatVersionBody(string current, string latest)
        => $"当前版本 {current} → 最新 {latest}";

    /// <summary>下载无进度。</summary>
    public static string FormatDownloading() => "下载更新包…";

    /// <summary>下载有进度：<c>下载更新包… {pct}%  {received}/{total}</c>。</summary>
    public static string FormatDownloadingWithProgress(double pct, string received, string total)
        => $"下载更新包… {pct:0}%  {received}/{total}";

    /// <summary>下载有进度但总量未知：<c>下载更新包… {received}</c>。</summary>
    public static string FormatDownloadingReceived(string received)
        => "下载更新包… " + received;

    /// <summary>1024 阶梯：<c>&lt;1024</c> → <c>{n} B</c>（无小数）；<c>&lt;1024 KB</c> → <c>{x:0.0} KB</c>；否则 <c>{x:0.00} MB</c>。</summary>
    public static string FormatBytes(long n)
    {
        // Thresholds use 1024 steps: 1023 → "1023 B", 1536 → "1.5 KB", 1048576 → "1.00 MB"; larger
        // sizes still report in MB.
        if (n < 1024L)
            return $"{n} B";
        var kb = n / 1024.0;
        // Compares the KB value, so 1048575 bytes rounds to "1024.0 KB" rather than switching to
        // MB.
        if (kb < 1024)
            return $"{kb:0.0} KB";
        return $"{kb / 1024.0:0.00} MB";
    }

    /// <summary>sha256 缺失文案。</summary>
    public static string FormatMissingSha256(string packageKind)
        => $"更新包缺少 SHA256（kind={packageKind}），已拒绝安装。请检查 upgrade-check / app_param 下发。";

    /// <summary>sha256 不匹配文案。</summary>
    public static string FormatSha256Mismatch(string expect, string actual)
        => $"更新包校验失败（SHA256 不匹配）。expect={expect} actual={actual}";

    /// <summary>
    /// 错误分类：<c>SHA256 / 校验</c> → <c>校验失败：…</c>；
    /// <c>disk / 空间</c> → <c>磁盘空间不足：…</c>；<c>denied / 权限</c> → <c>权限不足，无法写入安装目录：…</c>；
    /// <c>being used / 占用</c> → <c>文件被占用，请关闭其他 mivarel.exe 后重试：…</c>；否则 <c>网络或下载失败：…</c>。
    /// 英文关键词匹配大小写不敏感。
    /// </summary>
    public static string ClassifyError(string? message)
    {
        // Null is treated as empty, which matches no keyword and falls through to the
        // network/download category.
        var m = message ?? string.Empty;
        // Checks run in priority order and the first hit wins; a message mentioning both SHA256
        // and disk is classified as a verification failure.
        if (ContainsIgnoreCase(m, "SHA256") || m.Contains("校验", StringComparison.Ordinal))
            return "校验失败：" + m;
        if (ContainsIgnoreCase(m, "disk") || m.Contains("空间", StringComparison.Ordinal))
            return "磁盘空间不足：" + m;
        if (ContainsIgnoreCase(m, "denied") || m.Contains("权限", StringComparison.Ordinal))
            return "权限不足，无法写入安装目录：" + m;
        // "being used" is matched as a phrase, so only the whole-phrase wording of a locked-file
        // error lands here; the Chinese keywords match ordinally.
        if (ContainsIgnoreCase(m, "being used") || m.Contains("占用", StringComparison.Ordinal))
            return "文件被占用，请关闭其他 mivarel.exe 后重试：" + m;
        // The original message is always appended after the category prefix so the detail is not
        // lost.
        return "网络或下载失败：" + m;
    }

    private static bool ContainsIgnoreCase(string haystack, string needle)
        => haystack.Contains(needle, StringComparison.OrdinalIgnoreCase);
}
