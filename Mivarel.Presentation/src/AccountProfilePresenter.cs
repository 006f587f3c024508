/*
 * Holds the text for the account-profile dialog and the checks run on its fields before a save.
 * The copy class exposes each message as a property that asks UiMessages for a keyed string and
 * passes a Chinese default along with the key. The presenter trims and normalizes the contact
 * fields and returns those cleaned values inside its result, so the caller can send them instead
 * of the raw input. Password checks come in a strict form and an optional form, which skips the
 * change when all three boxes are blank. Neither class keeps state, so its members can be called
 * in any order.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>文案仅入 UiMessages（UI 边界）。<see cref="AccountProfilePresenter"/> 可含界面用校验。</summary>
public static class AccountProfileCopyPresenter
{
    /// <summary>
    /// These validation messages are the ones the presenter methods below return; each check
    /// reports only the message for the first rule that fails.
    /// </summary>
    public static string NeedEmailOrMobile => UiMessages.Get("AccountProfileNeedEmailOrMobile", "请填写邮箱或手机号。");
    public static string EmailInvalid => UiMessages.Get("AccountProfileEmailInvalid", "邮箱格式不正确。");
    public static string MobileInvalid => UiMessages.Get("AccountProfileMobileInvalid", "手机号格式不正确。");
    public static string LandlineInvalid => UiMessages.Get("AccountProfileLandlineInvalid", "固定电话格式不正确。");
    public static string NeedCurrentPassword => UiMessages.Get("AccountProfileNeedCurrentPassword", "请输入当前密码。");
    public static string NeedNewPassword => UiMessages.Get("AccountProfileNeedNewPassword", "请输入新密码。");
    /// <summary>
    /// The "8" in this default text must match the length check in ValidatePasswordChange. If one
    /// changes without the other, users see a limit that is not the one enforced.
    /// </summary>
    public static string NewPasswordTooShort => UiMessages.Get("AccountProfileNewPasswordTooShort", "新密码至少 8 位。");
    public static string NewPasswordMismatch => UiMessages.Get("AccountProfileNewPasswordMismatch", "两次输入的新密码不一致。");

    public static string Tip => UiMessages.Get("AccountProfileTip", "提示");
    public static string Optional => UiMessages.Get("AccountProfileOptional", "可选");
    public static string Required => UiMessages.Get("AccountProfileRequired", "必填");
    public static string SectionBasic => UiMessages.Get("AccountProfileSectionBasic", "基本资料");
    public static string LabelUsername => UiMessages.Get("AccountProfileLabelUsername", "用户名");
    public static string LabelEmail => UiMessages.Get("AccountProfileLabelEmail", "邮箱");
    public static string LabelMobile => UiMessages.Get("AccountProfileLabelMobile", "手机号");
    public static string LabelWorkUnit => UiMessages.Get("AccountProfileLabelWorkUnit", "工作单位");
    public static string LabelLandline => UiMessages.Get("AccountProfileLabelLandline", "固定电话");
    public static string LabelCurrentPassword => UiMessages.Get("AccountProfileLabelCurrentPassword", "当前密码");
    public static string LabelNewPassword => UiMessages.Get("AccountProfileLabelNewPassword", "新密码");
    public static string LabelConfirmNewPassword => UiMessages.Get("AccountProfileLabelConfirmNewPassword", "确认新密码");
    public static string LabelRealName => UiMessages.Get("AccountProfileLabelRealName", "真实姓名");
    public static string LabelPhone => UiMessages.Get("AccountProfileLabelPhone", "电话");
    public static string LabelHomeAddress => UiMessages.Get("AccountProfileLabelHomeAddress", "家庭住址");
    public static string LabelPostalCode => UiMessages.Get("AccountProfileLabelPostalCode", "邮编");
    public static string LabelRiskPreference => UiMessages.Get("AccountProfileLabelRiskPreference", "风险偏好");
    public static string LabelLiquidityNeed => UiMessages.Get("AccountProfileLabelLiquidityNeed", "取现需求");
    public static string InstantLiquidity => UiMessages.Get("AccountProfileInstantLiquidity", "随时取现");
    public static string PlaceholderEmailHint => UiMessages.Get("AccountProfilePlaceholderEmailHint", "用于找回密码，建议填写");
    public static string PlaceholderLandlineExample => UiMessages.Get("AccountProfilePlaceholderLandlineExample", "可选，如 010-12345678");
    public static string PasswordChangeHint => UiMessages.Get("AccountProfilePasswordChangeHint", "修改密码（可选，不修改请全部留空）");
    public static string DialogEditProfile => UiMessages.Get("AccountProfileDialogEditProfile", "修改个人信息");
    public static string DialogEditAccount => UiMessages.Get("AccountProfileDialogEditAccount", "修改账户");
    public static string SavedProfileAndPassword => UiMessages.Get("AccountProfileSavedProfileAndPassword", "个人信息与密码已保存。");
    public static string SavedProfile => UiMessages.Get("AccountProfileSavedProfile", "个人信息已保存。");
    public static string NeedLoginToEditProfile => UiMessages.Get("AccountProfileNeedLoginToEditProfile", "请先登录后再修改个人信息。");
    public static string NeedLoginShort => UiMessages.Get("AccountProfileNeedLoginShort", "请先登录。");
    public static string UiNotReady => UiMessages.Get("AccountProfileUiNotReady", "界面尚未就绪。");
    public static string SaveFailed => UiMessages.Get("AccountProfileSaveFailed", "保存失败。");
    /// <summary>
    /// This prefix uses a different key from the template in FormatLoadProfileFailed, so the two
    /// texts can drift apart.
    /// </summary>
    public static string LoadProfileFailedPrefix => UiMessages.Get("AccountProfileLoadProfileFailedPrefix", "无法加载已有资料：");

    /// <summary>按占位模板格式化加载资料失败的提示。</summary>
    public static string FormatLoadProfileFailed(string detail)
    {
        // The template is expected to contain a {0} slot for the detail. A translation without it
        // drops the detail, and one with stray braces makes string.Format throw FormatException.
        var template = UiMessages.Get("AccountProfileLoadFailed", "无法加载已有资料：{0}");
        // The template is formatted with the current UI culture rather than the invariant one.
        return string.Format(CultureInfo.CurrentCulture, template, detail);
    }
}

/// <summary>
/// 个人信息 / 可选改密的纯组装与校验（无 <c>FrameworkElement</c>）；WPF 将文本框读数传入本类以便无窗口单测。
/// </summary>
public static class AccountProfilePresenter
{
    /// <summary>可选字段：占位与空白规范为空字符串。</summary>
    public static string NormalizeOptionalProfileText(string? value)
    {
        // Null becomes an empty string, and surrounding whitespace is trimmed before the
        // placeholder test.
        var t = value?.Trim() ?? string.Empty;
        // Only a lone hyphen or em dash counts as a placeholder. For example, " — " trims to "—"
        // and returns empty, while "--" is kept as it is.
        if (string.IsNullOrWhiteSpace(t) || t == "-" || t == "—")
            return string.Empty;
        return t;
    }

    /// <summary>同一校验结果中带上规范化后用于服务端的邮箱/手机号。</summary>
    public sealed record ProfileValidationResult(
        bool Ok,
        string Message,
        string Email,
        string Mobileno,
        string Landline,
        string WorkUnit);

    /// <summary>与保存时一致：邮箱与手机号至少其一；邮箱若非空需像邮箱；手机号若填写则至少 6 位；固话若填写则至少 6 位。</summary>
    public static ProfileValidationResult ValidateProfileContacts(string? email, string? mobileno, string? landline, string? workUnit)
    {
        // Email and mobile are only trimmed, not placeholder-normalized. A mobile entered as "-"
        // stays "-" and fails the length-6 check below with MobileInvalid.
        var e = email?.Trim() ?? string.Empty;
        var m = mobileno?.Trim() ?? string.Empty;
        var l = NormalizeOptionalProfileText(landline);
        var w = NormalizeOptionalProfileText(workUnit);

        // The checks run in a fixed order, and the first failure returns. Each result, passing or
        // failing, still carries all four cleaned values.
        if (string.IsNullOrWhiteSpace(e) && string.IsNullOrWhiteSpace(m))
            return new ProfileValidationResult(false, AccountProfileCopyPresenter.NeedEmailOrMobile, e, m, l, w);
        if (!string.IsNullOrWhiteSpace(e) && (e.Length <= 6 || !e.Contains('@')))
            return new ProfileValidationResult(false, AccountProfileCopyPresenter.EmailInvalid, e, m, l, w);
        // Length counts characters, not digits, so "abcdef" passes this check.
        if (!string.IsNullOrWhiteSpace(m) && m.Length < 6)
            return new ProfileValidationResult(false, AccountProfileCopyPresenter.MobileInvalid, e, m, l, w);
        if (!string.IsNullOrWhiteSpace(l) && l.Length < 6)
            return new ProfileValidationResult(false, AccountProfileCopyPresenter.LandlineInvalid, e, m, l, w);
        // A passing result has an empty Message, so callers should branch on Ok, not on the text.
        return new ProfileValidationResult(true, string.Empty, e, m, l, w);
    }

    public sealed record PasswordValidationResult(bool Ok, string Message);

    /// <summary>当前密码必填；新密码必填且至少 8 位且两次一致。</summary>
    public static PasswordValidationResult ValidatePasswordChange(string? currentPassword, string? newPassword, string? confirmPassword)
    {
        // The current password is not trimmed. Whitespace-only input is rejected, but a value with
        // leading or trailing spaces goes through exactly as typed.
        currentPassword ??= string.Empty;
        var n = newPassword ?? string.Empty;
        var c = confirmPassword ?? string.Empty;
        if (string.IsNullOrWhiteSpace(currentPassword))
            return new PasswordValidationResult(false, AccountProfileCopyPresenter.NeedCurrentPassword);
        if (string.IsNullOrWhiteSpace(n))
            return new PasswordValidationResult(false, AccountProfileCopyPresenter.NeedNewPassword);
        // Length is measured in UTF-16 code units.
        if (n.Length < 8)
            return new PasswordValidationResult(false, AccountProfileCopyPresenter.NewPasswordTooShort);
        // The comparison is ordinal, so case and every character must match. Because this test
        // comes after the length test, a short, mismatched pair reports TooShort.
        if (!string.Equals(n, c, StringComparison.Ordinal))
            return new PasswordValidationResult(false, AccountProfileCopyPresenter.NewPasswordMismatch);
        return new PasswordValidationResult(true, string.Empty);
    }

    /// <summary>全部为空时返回未尝试（不调用 API）；非全空则要求三者齐全有效。</summary>
    public sealed record OptionalPasswordChangeResult(bool ShouldChange, PasswordValidationResult Validation);

    /// <summary>
    /// When all three boxes are blank, the result has ShouldChange false and an Ok validation.
    /// Callers can then check Validation.Ok the same way in both cases and call the password API
    /// only when ShouldChange is true.
    /// </summary>
    public static OptionalPasswordChangeResult ResolveOptionalPasswordChange(string? currentPassword, string? newPassword, string? confirmPassword)
    {
        var c = currentPassword ?? string.Empty;
        var n = newPassword ?? string.Empty;
        var d = confirmPassword ?? string.Empty;
        // Whitespace-only counts as blank. If only the current password is filled in, the result
        // is ShouldChange true with the NeedNewPassword message.
        if (string.IsNullOrWhiteSpace(c) && string.IsNullOrWhiteSpace(n) && string.IsNullOrWhiteSpace(d))
            return new OptionalPasswordChangeResult(false, new PasswordValidationResult(true, string.Empty));
        // The raw, untrimmed values are passed through, so ValidatePasswordChange sees the same
        // strings the user typed.
        var v = ValidatePasswordChange(c, n, d);
        return new OptionalPasswordChangeResult(true, v);
    }
}
