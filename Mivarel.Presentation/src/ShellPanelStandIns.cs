// Stand-ins for the window shell's panel views, which are not in this code. ChromeToolbarOverlaySectionPresenter
// only uses their names through nameof(); these empty classes exist solely so those names compile.

namespace Mivarel.Presentation;

public sealed class IndexMarketPanel;

public sealed class ListedFundMarketPanel;

public sealed class FundComparePanel;

public sealed class ResearchReportPanel;

public sealed class FundAnnouncementPanel;

public sealed class PrivatePeHoldersPanel;

public sealed class FundSmartPickPanel;

public sealed class FundRatingPanel;

public sealed class FundManagerPanel;

public sealed class FundManagerUidDetailPanel;

public sealed class FundCompanyPanel;

public sealed class FundCompanyDetailPanel;

public sealed class FundSeasonReportPanel;

public sealed class TimerBuyComparePanel;

public sealed class AccountAssetsPanel;

public sealed class AccountReportPanel;

public sealed class AccountCenterPanel;

public sealed class AccountOverviewPanel;
