/*
 * Supplies the short role and status words used by the manager picker. Each property calls
 * UiMessages.Get on every read, with a built-in Chinese default as fallback.
 * IsIncumbentTenureStatus matches tenure status text against these words by ordinal substring, so
 * changing a message changes which statuses count as incumbent.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>经理选择器 · 晋升圆角卡片 · 规则 / 匹配类型短词（<see cref="UiMessages"/> 可改）。</summary>
public static class FundDetailManagerPickCopyPresenter
{
    public static string RoleCurrent => UiMessages.Get("FundDetailManagerPickRoleCurrent", "现任");
    public static string RoleNameFallback => UiMessages.Get("FundDetailManagerPickRoleNameFallback", "姓名");
    public static string MatchFormer => UiMessages.Get("FundDetailManagerPickMatchFormer", "历任");
    public static string MatchLeft => UiMessages.Get("FundDetailManagerPickMatchLeft", "离任");
    public static string MatchResigned => UiMessages.Get("FundDetailManagerPickMatchResigned", "卸任");
    public static string MatchLeftShort => UiMessages.Get("FundDetailManagerPickMatchLeftShort", "已离");
    public static string MatchManaging => UiMessages.Get("FundDetailManagerPickMatchManaging", "在管");
    public static string MatchIncumbent => UiMessages.Get("FundDetailManagerPickMatchIncumbent", "在任");
}
