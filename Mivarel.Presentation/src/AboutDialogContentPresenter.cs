/*
 * Holds the fixed strings used by the About dialog, plus small helpers that format its label lines
 * and status messages; callers read the constants directly and call ResolveQqGroupNumber when a
 * supplied group number may replace the built-in one.
 */
namespace Mivarel.Presentation;

/// <summary>与 Repair-TestClientMisplacedFiles.ps1（Avalonia）共用的字面与文案。</summary>
public static class AboutDialogContentPresenter
{
    public const string ProductName = "基金大师";

    public const string Publisher = "torvaza";

    public const string ClientChannel = "WinUI";

    public const string QqGroupNumber = "123456789";

    public const string DialogTitle = "关于";

    public const string ProductLabel = "产品";

    public const string ClientChannelLabel = "客户端通道";

    public const string PublisherLabel = "发布方";

    public const string QqGroupLabel = "QQ群";

    public const string VersionLabel = "版本";

    public const string CopyQqTooltip = "复制QQ群号";

    public const string PrimaryButtonText = "确定";

    public const string SecondaryButtonText = "检查更新";

    public const string UiNotReadyStatus = "界面未就绪，无法打开关于。";

    /// <summary>
    /// Joins the label and value with a full-width colon, so FormatLine(ClientChannelLabel,
    /// ClientChannel) gives "客户端通道：WinUI".
    /// </summary>
    public static string FormatLine(string label, string value)
       => $"{label}：{value}";

    public static string FormatCopiedQqStatus(string qq)
       => $"已复制QQ群号 {qq}";

    /// <summary>设置页等：优先传入的群号，否则 <see cref="QqGroupNumber"/>。</summary>
    public static string ResolveQqGroupNumber(string? overrideQq)
    {
        // Null or whitespace-only input falls back to the constant; otherwise the trimmed override
        // wins, so " 12345 " yields "12345".
        if (!string.IsNullOrWhiteSpace(overrideQq)) return overrideQq.Trim();
        return QqGroupNumber;
    }
}
