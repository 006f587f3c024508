/*
 * Forwards diagnostics to a host-set callback; it is silent when the callback is unset, and any
 * exception the callback throws is swallowed.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// 基金公告诊断输出钩子。
/// </summary>
public static class FundAnnouncementTrace
{
    /// <summary>
    /// 由宿主赋值的写入委托（分类、消息）。
    /// </summary>
    public static Action<string, string>? Write { get; set; }

    /// <summary>
    /// 写入一条诊断信息；未赋值时静默。
    /// </summary>
    public static void Info(string category, string message)
    {
        // Reads the property once, so a concurrent reset to null cannot land between the check and
        // the call.
        var w = Write;
        if (w == null)
        {
            return;
        }

        try
        {
            w(category, message);
        }
        catch
        {
            // 诊断失败不影响主流程
        }
    }
}
