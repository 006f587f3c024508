/*
 * Builds the ordered list of full paths where the account data file may be found, and checks an
 * account-details update one field at a time. Path building puts the configured path first. Then,
 * for each user key, it adds a local-root path, an optional executable-directory Config path and a
 * trunk-config path, so earlier sources come first in lookup order. Validation stops at the first
 * failing field and returns that field's message from the copy class, or null when every field
 * passes. Each message comes from UiMessages.Get with a key and a Chinese default text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Builds ordered, deduplicated candidate file paths for legacy <c>AccountData.dat</c> discovery.
/// UI-free and stateless; callers supply environment roots and user keys.
/// <para>
/// 为遗留 <c>AccountData.dat</c> 发现构建有序、去重的候选文件路径。
/// 无外部 UI 依赖且无状态；调用方负责提供环境根目录与用户键。
/// </para>
/// </summary>
public static class LegacyAccountCandidatePathPresenter
{
    public const string AccountDataFileName = "AccountData.dat";

    public static string ResolveDefaultTrunkConfigDir() => Path.Combine(
        "E:", "test", "zendavik", "MivarelSrc_belrotec", "Trunk", "bin", "Config");

    public static IReadOnlyList<string> BuildCandidates(
        string configuredPath,
        IReadOnlyList<string> userKeys,
        string localRoot,
        string exeDir,
        string trunkConfigDir)
    {
        // Only userKeys is checked here. A blank configuredPath is skipped by add, but localRoot
        // and trunkConfigDir go straight into Path.Combine, which throws on null.
        ArgumentNullException.ThrowIfNull(userKeys);

        List<string> paths = [];

        // Skips null or blank input, trims it, and resolves it to a full path, with relative paths
        // resolved against the current directory. It keeps only the first of any paths that are
        // equal ignoring case. For example, "x/../AccountData.dat" and "ACCOUNTDATA.DAT" resolve
        // to one entry.
        void add(string? path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return;
            var full = Path.GetFullPath(path.Trim());
            if (!paths.Exists(p => string.Equals(p, full, StringComparison.OrdinalIgnoreCase)))
                paths.Add(full);
        }

        add(configuredPath);

        foreach (var key in userKeys)
        {
            add(Path.Combine(localRoot, key, AccountDataFileName));
            // Without this guard, a blank exeDir would make Path.Combine yield a relative
            // "Config/<key>/…" path that GetFullPath would resolve against the current directory.
            if (!string.IsNullOrWhiteSpace(exeDir))
                add(Path.Combine(exeDir, "Config", key, AccountDataFileName));
            add(Path.Combine(trunkConfigDir, key, AccountDataFileName));
        }

        // With two user keys and all inputs set, the list holds at most 1 + 2 × 3 = 7 entries
        // before duplicates are removed.
        return paths;
    }
}

/// <summary>
/// Presenter-owned Chinese copy for legacy account details validation errors.
/// <para>
/// Presenter 负责的遗留账户详情校验错误文案（中文）。
/// </para>
/// </summary>
public static class LegacyAccountDetailsValidationCopyPresenter
{
    public static string NameRequired => UiMessages.Get("LegacyAccountDetailsValidationNameRequired", "账户名称不能为空。");

    public static string EmailInvalid => UiMessages.Get("LegacyAccountDetailsValidationEmailInvalid", "邮箱格式不正确（示例：name@example.com）。");

    public static string PhoneInvalid => UiMessages.Get("LegacyAccountDetailsValidationPhoneInvalid", "电话格式不正确（示例：13800138000 或 010-12345678）。");

    public static string PostalDigitsOnly => UiMessages.Get("LegacyAccountDetailsValidationPostalDigitsOnly", "邮编应为数字。");
}

/// <summary>
/// Pure validation for the editable legacy account profile fields.
/// Presenter-owned rules and Chinese copy; no UI control references.
/// <para>
/// 遗留账户可编辑字段的纯校验；Presenter 负责规则与中文文案，无 UI 控件引用。
/// </para>
/// </summary>
public static class LegacyAccountDetailsValidationPresenter
{
    public static string? Validate(Mivarel.Application.Accounts.LegacyAccountDetailsUpdate update)
    {
        if (string.IsNullOrWhiteSpace(update.Name))
        {
            return LegacyAccountDetailsValidationCopyPresenter.NameRequired;
        }

        var email = (update.Email ?? string.Empty).Trim();
        if (email.Length > 0)
        {
            int at = email.IndexOf('@');
            if (at <= 0 || at == email.Length - 1 || !email[(at + 1)..].Contains('.'))
            {
                return LegacyAccountDetailsValidationCopyPresenter.EmailInvalid;
            }
        }

        var phone = (update.Phone ?? string.Empty).Trim();
        if (phone.Length > 0)
        {
            // Allows digits, spaces, parentheses, '+' and '-', and needs 6 to 20 digits. For
            // example, "010-1234" has 7 digits and passes, and "12-345" has 5 and fails.
            bool formatOk = phone.All(c => char.IsDigit(c) || c is (' ' or '(' or ')' or '+' or '-'));
            int digits = phone.Count(char.IsDigit);
            if (!formatOk || digits < 6 || digits > 20)
            {
                return LegacyAccountDetailsValidationCopyPresenter.PhoneInvalid;
            }
        }

        var postal = (update.PostalCode ?? string.Empty).Trim();
        // Empty is allowed; otherwise every character must be a digit, with no length limit.
        if (postal.Length > 0 && !postal.All(char.IsDigit))
        {
            return LegacyAccountDetailsValidationCopyPresenter.PostalDigitsOnly;
        }

        return null;
    }
}
