using Mivarel.Application.Accounts;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Advisory client book, account report page.
public class AccountsClientBookReportTests
{
    private static LegacyAccountFileAccount Account(int id, string name, bool deleted = false) =>
        new(name, id, 0, [], IsDeleted: deleted, RiskTolerance: ClientRiskTolerance.Balanced);

    [Fact]
    public void ClientBook_SkipsDeletedAccounts_AndSumsAum()
    {
        var file = new LegacyAccountFileData(1, [Account(1, "张三"), Account(2, "李四", deleted: true)]);

        var rows = ClientBookPresenter.BuildRows(file,
            _ => new LegacyAccountOverviewStats("张三", 20240105, 1234.5m, 0m, 1234.5m, 0m, 0m, 0m, 0m, null, []));

        var row = Assert.Single(rows);
        Assert.Equal("稳健型", row.RiskDisplayName);
        Assert.True(row.IsDefault);
        Assert.Equal("1", row.ClientCode);
        Assert.Equal("1234.50", ClientBookPresenter.BuildSummary(rows).TotalAumText);
        Assert.Empty(ClientBookPresenter.BuildRows(null));

        var edited = ClientBookPresenter.WithRisk(file.Accounts[0], ClientRiskTolerance.Aggressive, "顾问");
        Assert.Equal(ClientRiskTolerance.Aggressive, edited.RiskTolerance);
        Assert.Single(edited.AuditLog!);
    }

    [Fact]
    public void Report_PerformanceNeeds60Days_AndCurveMapsIntoPlotBox()
    {
        static IReadOnlyList<LegacyAccountEquityPoint> Curve(int n) =>
            Enumerable.Range(0, n)
                .Select(i => new LegacyAccountEquityPoint(20240101 + i, 10000m + i * 10m + (i % 2) * 5m, 0m))
                .ToList();

        Assert.Null(AccountPerformanceAnalyzer.Build(Curve(1)));
        var shortRun = AccountPerformanceAnalyzer.Build(Curve(30))!;
        Assert.False(shortRun.IsSufficient);
        Assert.Null(shortRun.AnnualizedTwrPct);
        var longRun = AccountPerformanceAnalyzer.Build(Curve(61))!;
        Assert.True(longRun.IsSufficient);
        Assert.NotNull(longRun.AnnualizedVolatilityPct);
        Assert.NotNull(longRun.SharpeRatio);

        var plot = AccountReportEquityCurveLayoutPresenter.ResolvePlotBox(400, 200);
        var points = AccountReportEquityCurvePathBuildPresenter.BuildPathPoints([100, 150, 200], plot, 100, 200);
        Assert.Equal((plot.Left, plot.Bottom), (points[0].X, points[0].Y));
        Assert.Equal((plot.Right, plot.Top), (points[2].X, points[2].Y));

        var range = AccountReportDateRangePresenter.Build(new DateTime(2024, 3, 15, 23, 59, 0));
        Assert.Equal(("2024-03-01", "2024-03-15"), (range.StartDate, range.EndDate));
    }
}
