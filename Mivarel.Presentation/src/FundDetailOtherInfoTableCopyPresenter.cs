using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Empty-cell text of the bottom “other info” tables.
/// </summary>
public static class FundDetailOtherInfoTableCopyPresenter
{
    public static string EmptyText => UiMessages.Get("FdOtherInfoTableEmpty", "---");
}
