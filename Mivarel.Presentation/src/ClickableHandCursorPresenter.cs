/*
 * Returns its input unchanged, so the hand cursor shows exactly when a retry is offered.
 */
namespace Mivarel.Presentation;

/// <summary>挂「可重试」时列表区提示手型；其它空态仍为箭头。</summary>
public static class ClickableHandCursorPresenter
{
    public static bool ShouldShowHandForRetryHint(bool offerRetry) => offerRetry;
}
