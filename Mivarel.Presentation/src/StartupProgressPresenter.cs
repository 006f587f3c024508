/*
 * Builds the startup step list and turns it into display data for the shell: step titles, status
 * glyphs, a progress fraction, phase summaries and journey nodes. A caller starts from
 * CreateInitialSteps, then passes the current list through MarkRunning, MarkSucceeded or
 * MarkFailed. Each of those returns a new array and leaves the input list unchanged. The reader
 * methods (Snapshot, ComputeProgress, BuildPhases, FormatCurrentStatus, FormatCurrentDetail,
 * BuildJourneyNodes) never modify the list, so they can be called on any list at any point. Step
 * order comes from OrderedKeys and phase grouping from PhaseDefs, and both cover the same sixteen
 * keys.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 将启动阶段聚合结果格式化为 Shell 可展示的文案与进度。
/// </summary>
public static class StartupProgressPresenter
{
    /// <summary>
    /// Sets which steps a new run has and their display order. BuildJourneyNodes and the
    /// first-match lookups in FormatCurrentStatus and FormatCurrentDetail follow this order, and
    /// each key here appears in exactly one PhaseDefs entry.
    /// </summary>
    private static readonly StartupStepKey[] OrderedKeys =
    {
        StartupStepKey.ResolveVersion,
        StartupStepKey.LoadNames,
        StartupStepKey.LoadMeta,
        StartupStepKey.LoadProfile,
        StartupStepKey.WarmBoards,
        StartupStepKey.PrepareChrome,
        StartupStepKey.BindHome,
        StartupStepKey.WarmGuzhi,
        StartupStepKey.WarmIndex,
        StartupStepKey.WarmRating,
        StartupStepKey.WarmManager,
        StartupStepKey.WarmCompany,
        StartupStepKey.WarmAccount,
        StartupStepKey.WarmFavorites,
        StartupStepKey.WarmSettings,
        StartupStepKey.Ready
    };

    public static IReadOnlyList<StartupProgressStep> CreateInitialSteps()
    {
        // Every step starts Pending with an empty detail and its long title from TitleOf. ToArray
        // gives each caller its own array, so two runs never share a list.
        return OrderedKeys.Select(key => new StartupProgressStep(key, TitleOf(key), StartupStepStatus.Pending, string.Empty)).ToArray();
    }

    public static StartupProgressSnapshot Snapshot(IReadOnlyList<StartupProgressStep> steps, bool isFoundationReady, string? failureReason = null)
    {
        ArgumentNullException.ThrowIfNull(steps);
        // Progress is computed from the passed list at call time, so the snapshot matches the list
        // as it is now. failureReason is passed through unchanged and defaults to null.
        return new StartupProgressSnapshot(
            steps,
            ComputeProgress(steps),
            isFoundationReady,
            failureReason);
    }

    /// <summary>
    /// A running step gets the shared in-progress copy as its detail, which FormatCurrentDetail
    /// then shows ahead of any failed step's detail.
    /// </summary>
    public static IReadOnlyList<StartupProgressStep> MarkRunning(IReadOnlyList<StartupProgressStep> steps, StartupStepKey key)
        => Replace(steps, key, StartupStepStatus.Running, StartupProgressCopyPresenter.InProgress);

    /// <summary>按四个阶段聚合各步骤状态。</summary>
    public static IReadOnlyList<StartupPhaseItem> BuildPhases(IReadOnlyList<StartupProgressStep> steps)
    {
        ArgumentNullException.ThrowIfNull(steps);
        // If a key occurs twice, the later step wins because the indexer overwrites, so the
        // lookups below see only that one.
        var byKey = new Dictionary<StartupStepKey, StartupProgressStep>(steps.Count);
        foreach (var s in steps)
        {
            byKey[s.Key] = s;
        }

        var items = new StartupPhaseItem[PhaseDefs.Length];
        for (var i = 0; i < PhaseDefs.Length; i++)
        {
            // The phase key is discarded and only the title and member steps are used. The result
            // order follows PhaseDefs.
            var (_, title, stepKeys) = PhaseDefs[i];
            var anyRunning = false;
            var allDone = true;
            foreach (var sk in stepKeys)
            {
                // Member keys absent from the list are skipped, so they neither block nor mark
                // completion. A phase with no members present keeps allDone true and reports
                // Succeeded, which is what an empty list gives for all four phases.
                if (!byKey.TryGetValue(sk, out var st) || st is null)
                {
                    continue;
                }

                if (st.Status == StartupStepStatus.Running)
                {
                    anyRunning = true;
                }

                // Failed counts as finished. Foundation with three Succeeded steps and one Failed
                // step is reported Succeeded, while a single Pending member keeps it Pending.
                if (st.Status != StartupStepStatus.Succeeded && st.Status != StartupStepStatus.Failed)
                {
                    allDone = false;
                }
            }

            // Running outranks everything: one Running member makes the phase Running even if
            // another member has Failed.
            var phase = anyRunning
                ? StartupStepStatus.Running
                : allDone
                    ? StartupStepStatus.Succeeded
                    : StartupStepStatus.Pending;
            items[i] = new StartupPhaseItem(title, phase);
        }

        return items;
    }

    /// <summary>阶段标题对应的短标签；无对应短标签时返回原标题。</summary>
    public static string ShortPhaseLabel(string title)
    {
        // Matching uses exact string equality on the copy text. The Ui phase title has no branch
        // here and is returned unchanged.
        if (title == StartupProgressCopyPresenter.Foundation)
        {
            return StartupProgressCopyPresenter.Data;
        }
        if (title == StartupProgressCopyPresenter.MarketRating)
        {
            return StartupProgressCopyPresenter.Market;
        }
        if (title == StartupProgressCopyPresenter.Personal)
        {
            return StartupProgressCopyPresenter.Person;
        }

        return title;
    }

    /// <summary>
    /// Replace stores a null detail as an empty string.
    /// </summary>
    public static IReadOnlyList<StartupProgressStep> MarkSucceeded(IReadOnlyList<StartupProgressStep> steps, StartupStepKey key, string detail)
        => Replace(steps, key, StartupStepStatus.Succeeded, detail);

    public static IReadOnlyList<StartupProgressStep> MarkFailed(IReadOnlyList<StartupProgressStep> steps, StartupStepKey key, string detail)
        => Replace(steps, key, StartupStepStatus.Failed, detail);

    public static double ComputeProgress(IReadOnlyList<StartupProgressStep> steps)
    {
        ArgumentNullException.ThrowIfNull(steps);
        // An empty list returns 0 instead of dividing by zero.
        if (steps.Count == 0)
        {
            return 0d;
        }

        // Failed steps count as finished, so progress can reach 1 even when steps fail. With
        // sixteen steps of which three succeeded and one failed, the result is 4 / 16 = 0.25.
        return (double)steps.Count(s => s.Status is StartupStepStatus.Succeeded or StartupStepStatus.Failed) / steps.Count;
    }

    /// <summary>
    /// Pending, and any status not listed here, renders as a middle dot.
    /// </summary>
    public static string FormatStatusGlyph(StartupStepStatus status)
        => status switch
        {
            StartupStepStatus.Running => "…",
            StartupStepStatus.Succeeded => "✓",
            StartupStepStatus.Failed => "×",
            _ => "·"
        };

    /// <summary>步骤短标签，用于进度节点文案；与步骤长标题区分。</summary>
    public static string ShortTitleOf(StartupStepKey key)
        => key switch
        {
            StartupStepKey.ResolveVersion => StartupProgressCopyPresenter.Version,
            StartupStepKey.LoadNames => StartupProgressCopyPresenter.ShortName,
            StartupStepKey.LoadMeta => StartupProgressCopyPresenter.MainType,
            StartupStepKey.LoadProfile => StartupProgressCopyPresenter.Profile,
            StartupStepKey.LoadCompanies => StartupProgressCopyPresenter.Company,
            StartupStepKey.WarmBoards => StartupProgressCopyPresenter.Board,
            StartupStepKey.PrepareChrome => StartupProgressCopyPresenter.Menu,
            StartupStepKey.BindHome => StartupProgressCopyPresenter.Home,
            StartupStepKey.WarmGuzhi => StartupProgressCopyPresenter.Valuation,
            StartupStepKey.WarmIndex => StartupProgressCopyPresenter.Index,
            StartupStepKey.WarmRating => StartupProgressCopyPresenter.Rating,
            StartupStepKey.WarmManager => StartupProgressCopyPresenter.Manager,
            StartupStepKey.WarmCompany => StartupProgressCopyPresenter.Company,
            StartupStepKey.WarmAccount => StartupProgressCopyPresenter.Account,
            StartupStepKey.WarmFavorites => StartupProgressCopyPresenter.Favorite,
            StartupStepKey.WarmSettings => StartupProgressCopyPresenter.Settings,
            StartupStepKey.Ready => StartupProgressCopyPresenter.Ready,
            _ => key.ToString()
        };

    /// <summary>当前或失败步骤的详情文案；无可用详情时返回空字符串。</summary>
    public static string FormatCurrentDetail(IReadOnlyList<StartupProgressStep> steps)
    {
        ArgumentNullException.ThrowIfNull(steps);
        // Only the first Running step in list order is checked. If its detail is blank, the method
        // falls through to the first failed step instead of looking at later running steps.
        var running = steps.FirstOrDefault(s => s.Status == StartupStepStatus.Running);
        if (running is not null && !string.IsNullOrWhiteSpace(running.Detail))
        {
            return running.Detail;
        }

        // A failed step's detail (the text passed to MarkFailed) is shown only when no running
        // step has usable detail.
        var failed = steps.FirstOrDefault(s => s.Status == StartupStepStatus.Failed);
        if (failed is not null && !string.IsNullOrWhiteSpace(failed.Detail))
        {
            return failed.Detail;
        }

        return string.Empty;
    }

    /// <summary>
    /// 由当前启动步骤序列生成进度节点，最后一步标记为终点。
    /// </summary>
    public static IReadOnlyList<StartupJourneyNodeItem> BuildJourneyNodes(IReadOnlyList<StartupProgressStep> steps)
    {
        ArgumentNullException.ThrowIfNull(steps);
        var items = new StartupJourneyNodeItem[steps.Count];
        for (var i = 0; i < steps.Count; i++)
        {
            var step = steps[i];
            // Only the last index is flagged as the end node, and an empty list gives an empty
            // array. The short label comes from ShortTitleOf, while the long title is the step's
            // own Title.
            items[i] = new StartupJourneyNodeItem(
                ShortTitleOf(step.Key),
                step.Title,
                step.Status,
                i == steps.Count - 1);
        }

        return items;
    }

    /// <summary>进度条上方的步骤名称：依次取运行中、失败、待执行的步骤，否则取就绪步骤标题。</summary>
    public static string FormatCurrentStatus(IReadOnlyList<StartupProgressStep> steps)
    {
        ArgumentNullException.ThrowIfNull(steps);

        // The priority is Running, then Failed, then the first Pending step. After a failure, the
        // failed step's title stays shown even while later steps are still pending.
        var running = steps.FirstOrDefault(s => s.Status == StartupStepStatus.Running);
        if (running is not null)
        {
            return running.Title;
        }

        var failed = steps.FirstOrDefault(s => s.Status == StartupStepStatus.Failed);
        if (failed is not null)
        {
            return failed.Title;
        }

        var pending = steps.FirstOrDefault(s => s.Status == StartupStepStatus.Pending);
        if (pending is not null)
        {
            return pending.Title;
        }

        // This is reached only when no step is Running, Failed or Pending, for example when all
        // steps have Succeeded. An empty list, or one without a Ready step, falls back to the
        // FoundationReady copy.
        return steps.FirstOrDefault(s => s.Key == StartupStepKey.Ready)?.Title
               ?? StartupProgressCopyPresenter.FoundationReady;
    }

    /// <summary>
    /// Builds a fresh array instead of editing the input, so lists that callers already hold stay
    /// unchanged. Every step with the matching key is updated, and an unknown key returns an
    /// unchanged copy.
    /// </summary>
    private static IReadOnlyList<StartupProgressStep> Replace(
        IReadOnlyList<StartupProgressStep> steps,
        StartupStepKey key,
        StartupStepStatus status,
        string detail)
    {
        ArgumentNullException.ThrowIfNull(steps);
        var updated = new StartupProgressStep[steps.Count];
        for (var i = 0; i < steps.Count; i++)
        {
            var step = steps[i];
            // The with expression copies the step and changes only Status and Detail, with a null
            // detail stored as an empty string.
            updated[i] = step.Key == key
                ? step with { Status = status, Detail = detail ?? string.Empty }
                : step;
        }

        return updated;
    }

    /// <summary>
    /// Defines four phases whose member lists BuildPhases reads. A step's phase is decided only
    /// here, so moving a step between phases means editing this table, not OrderedKeys.
    /// </summary>
    private static readonly (StartupPhaseKey Key, string Title, StartupStepKey[] Steps)[] PhaseDefs =
    {
        (StartupPhaseKey.Foundation, StartupProgressCopyPresenter.Foundation,
            new[] { StartupStepKey.ResolveVersion, StartupStepKey.LoadNames, StartupStepKey.LoadMeta, StartupStepKey.LoadProfile }),
        (StartupPhaseKey.Shell, StartupProgressCopyPresenter.Ui,
            new[] { StartupStepKey.WarmBoards, StartupStepKey.PrepareChrome, StartupStepKey.BindHome }),
        (StartupPhaseKey.Market, StartupProgressCopyPresenter.MarketRating,
            new[] { StartupStepKey.WarmGuzhi, StartupStepKey.WarmIndex, StartupStepKey.WarmRating, StartupStepKey.WarmManager, StartupStepKey.WarmCompany }),
        (StartupPhaseKey.Personal, StartupProgressCopyPresenter.Personal,
            new[] { StartupStepKey.WarmAccount, StartupStepKey.WarmFavorites, StartupStepKey.WarmSettings, StartupStepKey.Ready })
    };

    /// <summary>
    /// Supplies the long step titles used by CreateInitialSteps, and keys without a branch fall
    /// back to the enum name. Ready uses the same FoundationReady copy that FormatCurrentStatus
    /// uses as its final fallback.
    /// </summary>
    private static string TitleOf(StartupStepKey key)
        => key switch
        {
            StartupStepKey.ResolveVersion => StartupProgressCopyPresenter.StepParseNavBinVersion,
            StartupStepKey.LoadNames => StartupProgressCopyPresenter.StepLoadShortNames,
            StartupStepKey.LoadMeta => StartupProgressCopyPresenter.StepLoadMainTypes,
            StartupStepKey.LoadProfile => StartupProgressCopyPresenter.StepLoadProfiles,
            StartupStepKey.LoadCompanies => StartupProgressCopyPresenter.StepLoadPublicCompanies,
            StartupStepKey.WarmBoards => StartupProgressCopyPresenter.StepWarmNavBoards,
            StartupStepKey.PrepareChrome => StartupProgressCopyPresenter.StepBuildChrome,
            StartupStepKey.BindHome => StartupProgressCopyPresenter.StepBindHomeBoard,
            StartupStepKey.WarmGuzhi => StartupProgressCopyPresenter.StepWarmRealtime,
            StartupStepKey.WarmIndex => StartupProgressCopyPresenter.StepWarmIndex,
            StartupStepKey.WarmRating => StartupProgressCopyPresenter.StepWarmFundRating,
            StartupStepKey.WarmManager => StartupProgressCopyPresenter.StepWarmManagers,
            StartupStepKey.WarmCompany => StartupProgressCopyPresenter.StepWarmCompanies,
            StartupStepKey.WarmAccount => StartupProgressCopyPresenter.StepWarmAccountUi,
            StartupStepKey.WarmFavorites => StartupProgressCopyPresenter.StepWarmFavoriteBoard,
            StartupStepKey.WarmSettings => StartupProgressCopyPresenter.StepWarmSettingsPlaceholder,
            StartupStepKey.Ready => StartupProgressCopyPresenter.FoundationReady,
            _ => key.ToString()
        };
}
