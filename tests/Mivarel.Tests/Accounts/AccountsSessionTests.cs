/*
 * Checks main-status loading, session building, saved credentials, paid-feature entitlement and
 * the favourite-funds pages. Main-status tests drive MainStatusPresenter through AppNodeFake, a
 * proxy for IAppNodeApiClient whose answers each test registers by method name. The loaded status
 * then feeds AccountSessionPresenter and UserEntitlement. The other tests call static helpers or
 * new presenters directly.
 */
using System.Reflection;
using Mivarel.Application.Accounts;
using Mivarel.Application.AppNode;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Favourite funds, login, session and account centre, paid-feature entitlement.
public class AccountsSessionTests
{
    /// <summary>Fake of the shell's API client: answers only the calls given by name.</summary>
    public class AppNodeFake : DispatchProxy
    {
        /// <summary>
        /// Handlers keyed by interface method name; each one receives the call's arguments and
        /// returns its result, so an async method's handler must return the Task itself.
        /// </summary>
        public Dictionary<string, Func<object?[], object?>> Calls { get; } = new();
        /// <summary>
        /// The name of every intercepted call in order, including calls that then fail, so tests
        /// can assert that a method was never called.
        /// </summary>
        public List<string> Log { get; } = new();

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            Log.Add(method!.Name);
            // A method with no registered handler throws NotSupportedException, so an unexpected
            // call fails the test.
            return Calls.TryGetValue(method.Name, out var call)
                ? call(args ?? [])
                : throw new NotSupportedException(method.Name);
        }

        public static (IAppNodeApiClient Client, AppNodeFake Fake) Create()
        {
            var client = DispatchProxy.Create<IAppNodeApiClient, AppNodeFake>();
            // DispatchProxy.Create returns an object of a generated type derived from AppNodeFake,
            // and the cast through object exposes its Calls and Log.
            return (client, (AppNodeFake)(object)client);
        }
    }

    private static readonly MarketStateSnapshot Market = new("2024-01-05", "closed", true, 7, "");

    [Fact]
    public async Task MainStatus_LoginAndCheck_GiveLoggedInPaidSession()
    {
        var (client, fake) = AppNodeFake.Create();
        // Login reports unpaid but the check reports paid; the asserted session follows the check
        // result.
        fake.Calls["LoginAsync"] = _ => Task.FromResult(new AppNodeLoginResult("tok", "u1", "张三", "0", "", "L1", IsPaid: false));
        fake.Calls["CheckLoginAsync"] = _ => Task.FromResult(new AppNodeLoginCheckResult("u1", "L1", IsPaid: true, MemberEnd: "2099-12-31"));
        fake.Calls["GetMarketStateAsync"] = _ => Task.FromResult(Market);

        var status = await new MainStatusPresenter(client).LoadAsync(new MainStatusLoadOptions("zs", "pw", "1.0"), CancellationToken.None);
        var session = new AccountSessionPresenter().BuildFromMainStatus(status);

        Assert.Equal("指数：2024-01-05 closed", status.LeftText);
        Assert.True(session.IsLoggedIn);
        Assert.True(session.IsPaid);
        Assert.True(UserEntitlement.CanUse(PaidFeature.RiskPortfolio, session));
    }

    [Fact]
    public async Task MainStatus_NoCredentialsIsAnonymous_BackendFailureIsOffline()
    {
        var (client, fake) = AppNodeFake.Create();
        string[]? issued = null;
        fake.Calls["IssueAccessTokenAsync"] = a => { issued = [(string)a[0]!, (string)a[1]!]; return Task.FromResult("anon"); };
        fake.Calls["GetMarketStateAsync"] = _ => Task.FromResult(Market);

        // A whitespace-only password counts as no credentials, so an anonymous token is issued and
        // LoginAsync is never called.
        var anonymous = await new MainStatusPresenter(client).LoadAsync(new MainStatusLoadOptions("zs", " ", "1.0"), CancellationToken.None);
        Assert.False(anonymous.IsLoggedIn);
        Assert.Equal(["0", "desktop"], issued!);
        Assert.DoesNotContain("LoginAsync", fake.Log);

        // The market handler now throws, and the failure is absorbed into an offline status
        // instead of propagating.
        fake.Calls["GetMarketStateAsync"] = _ => throw new HttpRequestException("down");
        var offline = await new MainStatusPresenter(client).LoadAsync(new MainStatusLoadOptions("", "", "1.0"), CancellationToken.None);
        Assert.Equal("指数：离线", offline.LeftText);
        Assert.False(offline.IsLoggedIn);
    }

    [Fact]
    public void Credentials_ForgettingPasswordClearsItAndAutoLogin()
    {
        var existing = new AccountPreferences { Username = "old", AutoLogin = true, Password = "x" };

        // The username is trimmed and goes to the front of the recent list, ahead of the previous
        // one.
        var kept = AccountCredentialPersistence.PersistAfterLogin(existing, " zs ", "pw", rememberPassword: true);
        Assert.Equal(("zs", "pw", true), (kept.Username, kept.Password, kept.AutoLogin));
        Assert.Equal(["zs", "old"], kept.RecentUsernames);

        // Not remembering the password clears it and turns auto-login off even when auto-login is
        // requested.
        var forgotten = AccountCredentialPersistence.PersistAfterLogin(existing, "zs", "pw", rememberPassword: false, autoLogin: true);
        Assert.Equal(("", false), (forgotten.Password, forgotten.AutoLogin));
    }

    [Fact]
    public void Entitlement_LoggedOutOrUnpaidSessionIsRefused()
    {
        var presenter = new AccountSessionPresenter();
        var loggedOut = presenter.BuildLoggedOut("offline");
        var unpaid = new AccountSessionState(true, "tok", "张三", "u1", "L1", "0", "", "ok", IsPaid: false);

        Assert.False(UserEntitlement.CanUse(PaidFeature.AccountDiagnosis, loggedOut));
        Assert.False(UserEntitlement.CanUse(PaidFeature.AccountDiagnosis, null));
        Assert.False(UserEntitlement.CanUse(PaidFeature.AccountDiagnosis, unpaid));
        // Being paid is not enough: a logged-out session is refused even with IsPaid set.
        Assert.False(UserEntitlement.CanUse(PaidFeature.RiskPortfolio, loggedOut with { IsPaid = true }));
        Assert.False(UserEntitlement.IsPaid("000"));
        // A member end date before today adds the expired suffix, while an end date equal to today
        // does not.
        Assert.EndsWith(UserEntitlementCopyPresenter.ExpiredSuffix,
            UserEntitlement.PromptBody(PaidFeature.MarketTrend, "2024-01-04", new DateOnly(2024, 1, 5)));
        Assert.DoesNotContain(UserEntitlementCopyPresenter.ExpiredSuffix,
            UserEntitlement.PromptBody(PaidFeature.MarketTrend, "2024-01-05", new DateOnly(2024, 1, 5)));
    }

    [Fact]
    public void FavoriteFunds_PagesAndRemovePlanNeedsASelection()
    {
        var t = new DateTime(2024, 1, 5, 9, 30, 0);
        var funds = new[]
        {
            new FavoriteFundRecord("000001", "华夏成长", t, "股票型"),
            new FavoriteFundRecord("000009", "易方达天天理财货币", t.AddDays(1), "货币型"),
        };
        var presenter = new FavoriteFundsPagePresenter();
        var all = presenter.Build(funds);
        Assert.Equal(2, all.TotalCount);
        // The latest added time is the newest record's timestamp, formatted to seconds; an empty
        // list shows a dash.
        Assert.Equal("2024-01-06 09:30:00", all.LatestAddedAtText);
        // BuildMoneyFunds keeps only the money-market fund.
        Assert.Equal("000009", Assert.Single(presenter.BuildMoneyFunds(funds).Funds).FundCode);
        Assert.Equal("-", presenter.Build([]).LatestAddedAtText);

        // With no selected code there is nothing to change.
        var noSelection = FavoriteListMutationPresenter.BuildRemovePlan(null, false);
        Assert.False(noSelection.ShouldMutate);
        Assert.Null(noSelection.FundCode);

        // With true as the second argument, the removal returns to the money-fund favourites list.
        var remove = FavoriteListMutationPresenter.BuildRemovePlan("000001", true);
        Assert.True(remove.ShouldMutate);
        Assert.Equal(AccountShortcutTarget.MoneyFavoriteFunds, remove.RestoreTarget);
    }
}
