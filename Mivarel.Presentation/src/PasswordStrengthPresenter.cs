/*
 * Scores a password 0 to 4, one point each for length of at least 8, a digit, both letter cases,
 * and a symbol; e.g. "abc12345" scores 2.
 */
namespace Mivarel.Presentation;

public static class PasswordStrengthPresenter
{
    public static int ComputeStrength(string pw)
    {
        int score = 0;
        if (pw.Length >= 8) score++;
        if (pw.Any(char.IsDigit)) score++;
        if (pw.Any(char.IsLower) && pw.Any(char.IsUpper)) score++;
        if (pw.Any(c => !char.IsLetterOrDigit(c))) score++;
        return score;
    }
}
