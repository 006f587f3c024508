/*
 * Holds the mutable state of the account assets page: the hint and refresh status texts, the
 * refresh progress flags, the current page kind, the zero-share filter and prewarm progress.
 * ClearPrewarmFlags resets only the prewarm tracking. ResetTexts rebuilds the two texts from their
 * presenters. Clear runs both and also resets the refresh flags, the page kind and the filter.
 */
namespace Mivarel.Presentation;

public sealed class AccountAssetsUiState
{
    public string HintText { get; set; } = AccountPageInitialTextPresenter.BuildAssetsHintText();

    public string RefreshStatusText { get; set; } = AccountRefreshStatusPresenter.BuildInitial();

    public bool RefreshInProgress { get; set; }

    public bool RefreshRestartRequested { get; set; }

    /// <summary>持仓是否隐藏 0 份额行。</summary>
    public bool HoldingsHideZeroShare { get; set; } = true;

    public long LastPrewarmTick { get; set; }

    public AccountAssetsPageKind PageKind { get; set; }

    /// <summary>当前页签首次布局预热已完成。</summary>
    public bool PageKindLayoutPrewarmed { get; set; }

    /// <summary>持仓表格数据绑定预热已完成。</summary>
    public bool HoldingsBindPrewarmed { get; set; }

    public bool HoldingsBindPrewarmInProgress { get; set; }

    /// <summary>切到持仓时，已绑定但尚待揭幕。</summary>
    public bool HoldingsAwaitingPrewarmReveal { get; set; }

    public void ResetTexts()
    {
        HintText = AccountPageInitialTextPresenter.BuildAssetsHintText();
        RefreshStatusText = AccountRefreshStatusPresenter.BuildInitial();
    }

    public void ClearPrewarmFlags()
    {
        PageKindLayoutPrewarmed = false;
        HoldingsBindPrewarmed = false;
        HoldingsBindPrewarmInProgress = false;
        HoldingsAwaitingPrewarmReveal = false;
        // Zero is also the value a new instance starts with.
        LastPrewarmTick = 0;
    }

    public void Clear()
    {
        RefreshInProgress = false;
        RefreshRestartRequested = false;
        // Clear always selects Holdings, whatever page was active before.
        PageKind = AccountAssetsPageKind.Holdings;
        HoldingsHideZeroShare = true;
        ClearPrewarmFlags();
        ResetTexts();
    }
}
