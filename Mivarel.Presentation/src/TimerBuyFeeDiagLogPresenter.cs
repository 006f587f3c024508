/*
 * Builds diagnostic lines for fee resolution: a success line with code, rate, mode, timing and
 * amount, and a failure line with code and message.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyFeeDiag"/> 行文案。
/// </summary>
public static class TimerBuyFeeDiagLogPresenter
{
    /// <summary>
    /// InvariantCulture keeps rate and amount written with a '.' decimal separator in every locale.
    /// </summary>
    public static string BuildResolveLog(string code, double rate, string mode, string timing, double amount) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"resolve code={code} rate={rate} mode={mode} timing={timing} amount={amount}");

    public static string BuildResolveFeeFailLog(string code, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"resolve fee fail code={code} {message}");
}
