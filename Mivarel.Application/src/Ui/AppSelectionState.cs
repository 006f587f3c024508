/*
 * Holds the current UI selection: the trend code, board section, fund detail state and account
 * session. Each is behind a plain property, and the code and session setters turn null into a
 * non-null default.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Funds;
using Mivarel.Application.NavStore;

namespace Mivarel.Application.Ui;

/// <summary>
/// 当前用户视角的"选中状态"快照（趋势产品代码、当前榜单 Section、当前基金详情 State、当前账户会话），
/// 统一管理"选中/会话"切换。
///
/// 范围：只做 *状态快照*，不承载任何 UI 控件引用（便于单测与复用）。
///
/// 线程语义：本类是单线程 state holder，线程安全由调用方 UI 线程保证。
/// </summary>
public sealed class AppSelectionState
{
    private string _currentFundTrendCode = string.Empty;
    /// <summary>
    /// Holds the enum's default value until a section is assigned.
    /// </summary>
    private LegacyBoardSection _currentBoardSection;
    private FundDetailState? _currentFundDetailState;
    /// <summary>
    /// Starts as a logged-out session, so the session is non-null from construction onward.
    /// </summary>
    private AccountSessionState _currentAccountSession = CreateLoggedOutSession();

    /// <summary>当前选中的趋势产品代码（6 位基金代码或证券代码，调用方负责加前缀）。</summary>
    public string CurrentFundTrendCode
    {
        get => _currentFundTrendCode;
        // A null assignment becomes the empty string, so readers never get null.
        set => _currentFundTrendCode = value ?? string.Empty;
    }

    /// <summary>当前选中的净值榜 Section。</summary>
    public LegacyBoardSection CurrentBoardSection
    {
        get => _currentBoardSection;
        set => _currentBoardSection = value;
    }

    /// <summary>当前选中的基金详情 State；<c>null</c> 表示未进入基金详情视图。</summary>
    public FundDetailState? CurrentFundDetailState
    {
        get => _currentFundDetailState;
        set => _currentFundDetailState = value;
    }

    /// <summary>当前账户会话；<c>null</c> 输入被收敛为 logged-out 会话，避免下游解引用崩。</summary>
    public AccountSessionState CurrentAccountSession
    {
        get => _currentAccountSession;
        // Each null assignment builds a fresh logged-out instance instead of reusing one.
        set => _currentAccountSession = value ?? CreateLoggedOutSession();
    }

    private static AccountSessionState CreateLoggedOutSession()
    {
        // Every text field is empty and both flags are false. FeatureAccess is left null.
        return new AccountSessionState(
            IsLoggedIn: false,
            AccessToken: string.Empty,
            UserName: string.Empty,
            UserId: string.Empty,
            LoginId: string.Empty,
            AuthCode: string.Empty,
            SpecialAuth: string.Empty,
            ConnectionText: string.Empty,
            IsPaid: false,
            MemberStart: string.Empty,
            MemberEnd: string.Empty,
            FeatureAccess: null);
    }
}
