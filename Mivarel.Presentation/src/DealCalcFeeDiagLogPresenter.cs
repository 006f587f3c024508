/*
 * Formats diagnostic log lines for failed purchase and redeem fee resolution, using invariant
 * culture so the text does not vary with locale.
 */
using System.Globalization;
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealCalcFeeDiagLogPresenter
{
    /// <summary>
    /// A null code or message is written as nothing, leaving "code=" followed by a blank.
    /// </summary>
    public static string BuildResolvePurchaseFailLog(string? code, string? message)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"resolve purchase fail code={code} {message}");
    }

    public static string BuildResolveRedeemFailLog(string? code, string? message)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"resolve redeem fail code={code} {message}");
    }
}
