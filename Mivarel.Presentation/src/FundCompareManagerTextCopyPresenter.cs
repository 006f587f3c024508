/*
 * The inline text begins with a space, and Build appends it with no space of its own.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundCompareManagerTextCopyPresenter
{
    public static string SincePrefix => UiMessages.Get("FundCompareManagerTextSincePrefix", " 自");
}
