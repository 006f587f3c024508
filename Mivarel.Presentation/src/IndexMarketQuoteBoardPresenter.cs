/*
 * Builds the index quote board and keeps it current without rebuilding it. Build turns quote
 * inputs into one row per catalog entry, in catalog order, and derives change and percent after
 * the pre-open hold. The Apply methods then change the existing rows in place, for related funds,
 * AI labels and selection. BuildListEntries gives the rows a list shape, with optional group
 * headers. TryApplyListInPlace checks a bound list against the flat shape of new rows, then copies
 * fields, reorders first, or returns false so the caller rebuilds. OverlayLatestMinuteBars and
 * ResolveMinuteSideStats merge minute bars with daily and live figures, and treat any value of
 * zero or less as missing.
 */
using System.Collections.ObjectModel;
using Mivarel.Application.AppNode;
using Mivarel.Application.Funds;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>
/// 指数行情页共享的榜单构建与排序逻辑。
/// </summary>
public static class IndexMarketQuoteBoardPresenter
{
    /// <summary>按固定目录顺序构建全量行。</summary>
    public static IReadOnlyList<IndexMarketQuoteRow> Build(
        IReadOnlyList<IndexMarketQuoteInput> inputs,
        string? selectedCode)
    {
        // The catalog alone decides the row count and order. An input whose code is not in the
        // catalog is dropped, and a catalog entry with no input still gets a row, filled with
        // zeros.
        var rows = new List<IndexMarketQuoteRow>(IndexMarketCatalog.BoardListEntries.Length);
        var serial = 0;
        foreach (var entry in IndexMarketCatalog.BoardListEntries)
        {
            // Serial is the 1-based position in the catalog, counted before the input lookup so
            // that rows without data keep their place.
            serial++;
            // The input lookup is a case-insensitive linear scan for each catalog entry. If two
            // inputs share a code, only the first is used.
            var input = inputs.FirstOrDefault(item => string.Equals(
                item.Code,
                entry.Code,
                StringComparison.OrdinalIgnoreCase));
            var last = input?.Last ?? 0;
            var prevClose = input?.PrevClose ?? 0;
            var open = input?.Open ?? 0;
            var high = input?.High ?? 0;
            var low = input?.Low ?? 0;
            var volume = input?.Volume ?? 0;
            var amount = input?.Amount ?? 0;
            // The hold decision depends only on the catalog code and category, not on the input
            // values.
            var holdAtPrevClose = IndexMarketAshareQuoteGate.ShouldHoldAtPrevClose(
                entry.Code, entry.Category);
            // The hold can rewrite the local values passed by ref. It runs before change and
            // percent are computed, so those reflect the held values.
            IndexMarketAshareQuoteGate.ApplyPreOpenHold(
                ref last, prevClose, ref open, ref high, ref low, ref volume, ref amount, holdAtPrevClose);
            // Change is computed only when both prices are positive, so a missing quote shows 0
            // rather than a drop of the whole previous close. For example, last 3050 and prevClose
            // 3000 give change 50 and pct 50 / 3000 * 100 ≈ 1.67.
            var change = prevClose > 0 && last > 0 ? last - prevClose : 0;
            var pct = prevClose > 0 && last > 0 ? change / prevClose * 100 : 0;
            rows.Add(new IndexMarketQuoteRow(
                entry.Code,
                entry.DisplayName,
                input?.TradeDate ?? string.Empty,
                last,
                prevClose,
                change,
                pct,
                volume,
                amount,
                string.Equals(entry.Code, selectedCode, StringComparison.OrdinalIgnoreCase),
                open,
                high,
                low,
                serial));
        }

        return rows;
    }

    /// <summary>按快照更新列表行的关联基金信息（只读，不重建列表形状）。</summary>
    public static void ApplyRelatedFundCounts(
        IReadOnlyList<IndexMarketQuoteRow>? rows,
        IndexRelatedFundsSnapshot? snapshot)
    {
        // A null or empty list is a no-op. The snapshot itself may be null and is passed through
        // to the resolvers.
        if (rows == null || rows.Count == 0)
        {
            return;
        }

        foreach (var row in rows)
        {
            // Count and fund list are resolved separately for each row's code from the same
            // snapshot and written together.
            var count = IndexMarketRelatedFundCounts.ResolveCount(row.Code, snapshot);
            var funds = IndexMarketRelatedFundCounts.ResolveFunds(row.Code, snapshot);
            row.ApplyRelatedFundInfo(count, funds);
        }
    }

    /// <summary>按当前 AI 结论快照更新列表行的倾向/深度徽标（只读，不重建列表形状）。</summary>
    public static void ApplyAiReadoutLabels(
        IReadOnlyList<IndexMarketQuoteRow>? rows,
        MarketEmaConclusionSnapshot? snapshot)
    {
        if (rows == null || rows.Count == 0)
        {
            return;
        }

        foreach (var row in rows)
        {
            // A row with no match in the snapshot gets a null readout, which clears any label it
            // had before.
            var aiRow = MarketTrendBoardPresenter.FindSnapshotRow(snapshot, row.Code);
            var readout = aiRow == null
                ? null
                : MarketTrendBoardPresenter.BuildBrowseAiReadoutLabel(aiRow);
            // A blank label becomes null, so the row never holds an empty or whitespace label.
            row.ApplyAiReadoutText(string.IsNullOrWhiteSpace(readout) ? null : readout);
        }
    }

    /// <summary>仅在选中变化时更新行缓存字段（列表框绑定，不重建行模型）。</summary>
    public static void ApplyRowSelection(IReadOnlyList<IndexMarketQuoteRow>? rows, string? selectedCode)
    {
        if (rows == null || rows.Count == 0)
        {
            return;
        }

        foreach (var row in rows)
        {
            // A null or blank selected code clears the selection on every row. Otherwise rows
            // match case-insensitively, so more than one row could be marked if codes repeat.
            var selected = !string.IsNullOrWhiteSpace(selectedCode)
                           && string.Equals(row.Code, selectedCode, StringComparison.OrdinalIgnoreCase);
            row.ApplySelected(selected);
        }
    }

    /// <summary>
    /// 列表形状：按输入顺序生成条目；可选为 A 股分区与其他品类插入分组表头。
    /// </summary>
    public static IReadOnlyList<IndexMarketListEntry> BuildListEntries(
        IReadOnlyList<IndexMarketQuoteRow>? quoteRows,
        bool includeCategoryHeaders = false)
    {
        // Empty input returns a shared empty array, not a new list.
        if (quoteRows == null || quoteRows.Count == 0)
        {
            return Array.Empty<IndexMarketListEntry>();
        }

        // The flat shape is exactly one entry per row in input order. The in-place sync relies on
        // this shape.
        if (!includeCategoryHeaders)
        {
            var flat = new List<IndexMarketListEntry>(quoteRows.Count);
            foreach (var row in quoteRows)
            {
                flat.Add(new IndexMarketListEntry(row));
            }

            return flat;
        }

        // The ten extra slots are spare capacity for header entries.
        var entries = new List<IndexMarketListEntry>(quoteRows.Count + 10);
        // These two trackers let a header appear only when the group changes from the previous
        // row. A group that shows up again later, after another group, gets its header again.
        IndexMarketCategory? lastCategory = null;
        IndexMarketListSection? lastSection = null;
        foreach (var row in quoteRows)
        {
            var catalogEntry = IndexMarketCatalog.FindByCode(row.Code);
            // A row whose code is not in the catalog is grouped as A-share.
            var category = catalogEntry?.Category ?? IndexMarketCategory.AShare;
            // A-share rows get headers for their list section, not one header for the category. So
            // the A-share block can hold several sub-headers.
            if (category == IndexMarketCategory.AShare)
            {
                // An A-share row with no catalog section falls into the broad section.
                var section = catalogEntry?.ListSection ?? IndexMarketListSection.AShareBroad;
                if (lastSection != section)
                {
                    entries.Add(new IndexMarketListEntry(
                        IndexMarketListSectionLabels.GetTitle(section),
                        category));
                    lastSection = section;
                }

                // Setting lastCategory here means the next non-A-share category always gets its
                // own header after an A-share block.
                lastCategory = category;
            }
            else if (lastCategory != category)
            {
                entries.Add(new IndexMarketListEntry(
                    IndexMarketCategoryLabels.GetTitle(category),
                    category));
                lastCategory = category;
                // Resetting the section makes a later A-share row emit its section header again.
                // For example, with rows in the order broad A-share, another category, then broad
                // A-share, the result has three headers.
                lastSection = null;
            }

            entries.Add(new IndexMarketListEntry(row));
        }

        return entries;
    }

    /// <summary>
    /// 就地同步列表：代码顺序不一致时就地重排，再写回报价字段。
    /// </summary>
    public static bool TryApplyListInPlace(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketQuoteRow> nextQuoteRows,
        IList<int>? lastChangedQuoteIndexes = null)
        => TryApplyListInPlace(
            target,
            nextQuoteRows,
            lastChangedQuoteIndexes,
            allowReorder: true,
            out _,
            out _);

    /// <summary>
    /// This overload reports whether items were moved, and always allows reordering.
    /// </summary>
    public static bool TryApplyListInPlace(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketQuoteRow> nextQuoteRows,
        IList<int>? lastChangedQuoteIndexes,
        out bool reordered)
        => TryApplyListInPlace(
            target,
            nextQuoteRows,
            lastChangedQuoteIndexes,
            allowReorder: true,
            out reordered,
            out _);

    /// <summary>
    /// <paramref name="allowReorder"/> 为 false 时不重排，仅按标的代码写回报价。
    /// </summary>
    public static bool TryApplyListInPlace(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketQuoteRow> nextQuoteRows,
        IList<int>? lastChangedQuoteIndexes,
        bool allowReorder,
        out bool reordered,
        out bool reorderSuppressed)
        => TryApplyListInPlace(
            target,
            nextQuoteRows,
            lastChangedQuoteIndexes,
            allowReorder,
            hydrateStart: null,
            hydrateEndExclusive: null,
            out reordered,
            out reorderSuppressed,
            out _);

    /// <param name="hydrateStart">
    /// 列表条目窗口起点（含）。与 <paramref name="hydrateEndExclusive"/> 同时指定时仅刷新
    /// [start, endExclusive) 内报价行；窗口外行保持上一轮数据。
    /// </param>
    /// <param name="hydrateEndExclusive">窗口终点（不含）。</param>
    public static bool TryApplyListInPlace(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketQuoteRow> nextQuoteRows,
        IList<int>? lastChangedQuoteIndexes,
        bool allowReorder,
        int? hydrateStart,
        int? hydrateEndExclusive,
        out bool reordered,
        out bool reorderSuppressed,
        out int fieldsApplied)
    {
        // The out values are set before any early return, so a false result always comes with
        // reordered, suppressed and applied all at zero.
        reordered = false;
        reorderSuppressed = false;
        fieldsApplied = 0;
        // False tells the caller the list could not be synced in place and must be rebuilt.
        if (target == null || nextQuoteRows == null || nextQuoteRows.Count == 0)
        {
            return false;
        }

        // The comparison shape is the flat list, with one entry per new row and no headers.
        var desired = BuildListEntries(nextQuoteRows, includeCategoryHeaders: false);
        // A count mismatch means rows were added or removed, which moving items cannot fix.
        if (target.Count != desired.Count || target.Count == 0)
        {
            return false;
        }

        // Header entries must sit at the same indexes with the same title and category. Only quote
        // rows are allowed to differ by position.
        for (var index = 0; index < desired.Count; index++)
        {
            var targetEntry = target[index];
            var desiredEntry = desired[index];
            if (targetEntry.IsCategoryHeader != desiredEntry.IsCategoryHeader)
            {
                return false;
            }

            if (targetEntry.IsCategoryHeader)
            {
                if (!string.Equals(targetEntry.CategoryTitle, desiredEntry.CategoryTitle, StringComparison.Ordinal)
                    || targetEntry.Category != desiredEntry.Category)
                {
                    return false;
                }
            }
        }

        // When codes already line up by position, the method skips straight to the field copy
        // below.
        if (!ListEntryQuoteCodesAlign(target, desired))
        {
            // If the two lists do not hold the same codes with the same multiplicities, no
            // permutation can match them.
            if (!SameQuoteCodeMultiset(target, desired))
            {
                return false;
            }

            // With reordering disallowed, fields are written by code and items stay where they
            // are. The call still succeeds, and reorderSuppressed tells the caller the order is
            // stale.
            if (!allowReorder)
            {
                var hydrateByCode = ResolveHydrateCodes(target, hydrateStart, hydrateEndExclusive);
                fieldsApplied = ApplyQuoteFieldsByCode(
                    target,
                    desired,
                    nextQuoteRows,
                    lastChangedQuoteIndexes,
                    hydrateByCode);
                reorderSuppressed = true;
                return true;
            }

            // A failed reorder returns false, though the moves already made stay applied to the
            // target.
            if (!TryReorderListEntriesToMatch(target, desired))
            {
                return false;
            }

            reordered = true;
        }

        // The window is resolved after any reorder, so the entry indexes refer to the new
        // positions.
        var hydrateCodes = ResolveHydrateCodes(target, hydrateStart, hydrateEndExclusive);
        var quoteIndex = 0;
        for (var index = 0; index < target.Count; index++)
        {
            var targetEntry = target[index];
            if (targetEntry.IsCategoryHeader)
            {
                continue;
            }

            var targetRow = targetEntry.QuoteRow;
            // quoteIndex counts only non-header entries, so it indexes nextQuoteRows in step with
            // the entries even when headers are present.
            var sourceRow = desired[index].QuoteRow ?? nextQuoteRows[quoteIndex];
            // Rows outside the window are skipped without calling ApplyFrom. Only a true result
            // from ApplyFrom is recorded and counted.
            if (ShouldHydrateQuoteCode(hydrateCodes, targetRow.Code)
                && targetRow.ApplyFrom(sourceRow))
            {
                // The recorded index is the row's position among quote rows, not among list
                // entries. The list is appended to and never cleared here.
                lastChangedQuoteIndexes?.Add(quoteIndex);
                fieldsApplied++;
            }

            quoteIndex++;
        }

        return true;
    }

    /// <summary>
    /// 将条目窗口内的标的代码转为需刷新集合；未指定窗口时返回 null（全量刷新）。
    /// </summary>
    private static ISet<string>? ResolveHydrateCodes(
        IList<IndexMarketListEntry> target,
        int? hydrateStart,
        int? hydrateEndExclusive)
    {
        // A window needs both bounds. With either one missing, every row is refreshed.
        if (!hydrateStart.HasValue || !hydrateEndExclusive.HasValue)
        {
            // 显式 null：全量刷新
            return null;
        }

        return CollectQuoteCodesInEntryWindow(
            target,
            hydrateStart.Value,
            hydrateEndExclusive.Value);
    }

    /// <summary>收集条目窗口内的标的代码（跳过分组表头）。</summary>
    public static HashSet<string> CollectQuoteCodesInEntryWindow(
        IList<IndexMarketListEntry>? entries,
        int start,
        int endExclusive)
    {
        var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (entries == null || entries.Count == 0)
        {
            return codes;
        }

        // Both bounds are clamped to the list, so for example start -3 and end 100 on 20 entries
        // scan 0 to 20. If start is at or after end, the scan is empty and the empty set refreshes
        // nothing, which differs from null.
        var clampedStart = Math.Clamp(start, 0, entries.Count);
        var clampedEnd = Math.Clamp(endExclusive, 0, entries.Count);
        for (var index = clampedStart; index < clampedEnd; index++)
        {
            var entry = entries[index];
            if (entry.IsCategoryHeader || entry.QuoteRow == null)
            {
                continue;
            }

            var code = entry.QuoteRow.Code;
            if (!string.IsNullOrWhiteSpace(code))
            {
                codes.Add(code);
            }
        }

        return codes;
    }

    /// <summary>集合为 null 时全量刷新；否则仅刷新集合内的标的代码。</summary>
    private static bool ShouldHydrateQuoteCode(ISet<string>? hydrateCodes, string? code)
    {
        if (hydrateCodes == null)
        {
            // 显式 null：调用方明确表示全量刷新
            return true;
        }

        // When a set is given, a blank code is never refreshed.
        return !string.IsNullOrWhiteSpace(code) && hydrateCodes.Contains(code);
    }

    /// <summary>
    /// 抑制重排时按标的代码写回报价字段（新列表顺序与目标不一致时不移动列表项）。
    /// </summary>
    private static int ApplyQuoteFieldsByCode(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketListEntry> nextEntries,
        IReadOnlyList<IndexMarketQuoteRow> nextQuoteRows,
        IList<int>? lastChangedQuoteIndexes,
        ISet<string>? hydrateCodes)
    {
        // Maps each new code to its row and its position among quote rows. If a code repeats, the
        // last occurrence wins.
        var nextByCode = new Dictionary<string, (IndexMarketQuoteRow Row, int QuoteIndex)>(
            StringComparer.OrdinalIgnoreCase);
        var nextQuoteIndex = 0;
        for (var index = 0; index < nextEntries.Count; index++)
        {
            if (nextEntries[index].IsCategoryHeader)
            {
                continue;
            }

            var row = nextEntries[index].QuoteRow ?? nextQuoteRows[nextQuoteIndex];
            nextByCode[row.Code] = (row, nextQuoteIndex);
            nextQuoteIndex++;
        }

        var applied = 0;
        for (var index = 0; index < target.Count; index++)
        {
            var entry = target[index];
            if (entry.IsCategoryHeader)
            {
                continue;
            }

            var targetRow = entry.QuoteRow;
            // A target row whose code is not in the new rows is left untouched.
            if (ShouldHydrateQuoteCode(hydrateCodes, targetRow.Code)
                && nextByCode.TryGetValue(targetRow.Code, out var source)
                && targetRow.ApplyFrom(source.Row))
            {
                // The recorded index is the source row's position in the new order, not the target
                // item's current position.
                lastChangedQuoteIndexes?.Add(source.QuoteIndex);
                applied++;
            }
        }

        return applied;
    }

    private static bool ListEntryQuoteCodesAlign(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketListEntry> nextEntries)
    {
        // The loop walks nextEntries by index, which relies on the caller having already checked
        // that both lists have the same count.
        for (var index = 0; index < nextEntries.Count; index++)
        {
            if (nextEntries[index].IsCategoryHeader)
            {
                continue;
            }

            if (!string.Equals(
                    target[index].QuoteRow.Code,
                    nextEntries[index].QuoteRow.Code,
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>两侧报价行的标的代码多重集合一致，与当前顺序无关。</summary>
    private static bool SameQuoteCodeMultiset(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketListEntry> nextEntries)
    {
        // Codes are counted up from the target and down from the new entries. For example, target
        // A,B,B against new A,A,B fails at the second A, because A's count is already 0. The final
        // loop catches target codes left over.
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < target.Count; index++)
        {
            if (target[index].IsCategoryHeader)
            {
                continue;
            }

            var code = target[index].QuoteRow.Code;
            counts.TryGetValue(code, out var count);
            counts[code] = count + 1;
        }

        for (var index = 0; index < nextEntries.Count; index++)
        {
            if (nextEntries[index].IsCategoryHeader)
            {
                continue;
            }

            var code = nextEntries[index].QuoteRow.Code;
            if (!counts.TryGetValue(code, out var count) || count <= 0)
            {
                return false;
            }

            counts[code] = count - 1;
        }

        foreach (var pair in counts)
        {
            if (pair.Value != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>就地重排：按目标代码顺序对齐 <paramref name="target"/> 上的条目对象。</summary>
    private static bool TryReorderListEntriesToMatch(
        IList<IndexMarketListEntry> target,
        IReadOnlyList<IndexMarketListEntry> desired)
    {
        // On an ObservableCollection, Move raises one move notification instead of a remove and an
        // insert, so bound items keep their state.
        var oc = target as ObservableCollection<IndexMarketListEntry>;
        // Each pass fixes one position and then searches only later positions, because the earlier
        // ones already match.
        for (var index = 0; index < desired.Count; index++)
        {
            if (ListEntryKeyEquals(target[index], desired[index]))
            {
                continue;
            }

            var from = -1;
            for (var scan = index + 1; scan < target.Count; scan++)
            {
                if (ListEntryKeyEquals(target[scan], desired[index]))
                {
                    from = scan;
                    break;
                }
            }

            // No candidate later in the list means the target cannot be brought into the desired
            // order.
            if (from < 0)
            {
                return false;
            }

            if (oc != null)
            {
                oc.Move(from, index);
            }
            else
            {
                var item = target[from];
                target.RemoveAt(from);
                target.Insert(index, item);
            }
        }

        // A final check confirms the result, because the key match also treats headers as equal by
        // title and category.
        return ListEntryQuoteCodesAlign(target, desired);
    }

    private static bool ListEntryKeyEquals(IndexMarketListEntry a, IndexMarketListEntry b)
    {
        // Headers are keyed by title and category, and quote rows by case-insensitive code.
        if (a.IsCategoryHeader != b.IsCategoryHeader)
        {
            return false;
        }

        if (a.IsCategoryHeader)
        {
            return string.Equals(a.CategoryTitle, b.CategoryTitle, StringComparison.Ordinal)
                   && a.Category == b.Category;
        }

        return string.Equals(a.QuoteRow.Code, b.QuoteRow.Code, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 轮询轻路径：仅逐行刷新字段，不排序、不重排 ObservableCollection。
    /// 标的列表顺序异常时返回 false，由调用方回退 <see cref="Build"/>。
    /// </summary>
    public static bool TryApplyInPlace(
        IList<IndexMarketQuoteRow>? target,
        IReadOnlyList<IndexMarketQuoteRow> next,
        IList<int>? lastChangedIndexes = null)
    {
        // Requires the same count and the same code at every position. A reordered, grown or
        // shrunk list returns false, so the caller rebuilds.
        if (target == null || next == null || target.Count != next.Count || next.Count == 0)
        {
            return false;
        }

        for (var index = 0; index < next.Count; index++)
        {
            if (!string.Equals(target[index].Code, next[index].Code, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        for (var index = 0; index < next.Count; index++)
        {
            // Every row is offered the new values. Only rows where ApplyFrom returns true are
            // added to the index list.
            if (target[index].ApplyFrom(next[index]))
            {
                lastChangedIndexes?.Add(index);
            }
        }

        return true;
    }

    /// <summary>
    /// 用分钟线最后一根价格覆盖当日快照。
    /// 写入 <see cref="IndexMarketQuoteInput.Last"/>、交易日、成交量与成交额，不改昨收。
    /// </summary>
    public static IReadOnlyList<IndexMarketQuoteInput> OverlayLatestMinuteBars(
        IReadOnlyList<IndexMarketQuoteInput>? inputs,
        IReadOnlyList<MarketMinuteBar>? minuteBars,
        string? fallbackTradeDay)
    {
        // With nothing to merge, the inputs are returned as they are, or an empty collection when
        // they are null.
        if (inputs == null || inputs.Count == 0 || minuteBars == null || minuteBars.Count == 0)
        {
            return inputs ?? [];
        }

        var latestByCode = new Dictionary<string, MarketMinuteBar>(StringComparer.OrdinalIgnoreCase);
        // Bars are sorted by minute key so that the last write for each code is its latest bar.
        // Bar codes are trimmed, but input codes are looked up as they are.
        foreach (var bar in minuteBars.OrderBy(item => item.MinuteKey))
        {
            if (!string.IsNullOrWhiteSpace(bar.Code))
            {
                latestByCode[bar.Code.Trim()] = bar;
            }
        }

        // When every bar has a blank code, there is nothing to overlay.
        if (latestByCode.Count == 0)
        {
            return inputs;
        }

        var merged = new List<IndexMarketQuoteInput>(inputs.Count);
        foreach (var input in inputs)
        {
            // A bar with price zero or less is ignored, and the input stays unchanged.
            if (!latestByCode.TryGetValue(input.Code, out var minute) || minute.Price <= 0)
            {
                merged.Add(input);
                continue;
            }

            // The with-expression copies the record, so PrevClose and OHLC keep their input
            // values. Volume and Amount take the bar's values even when those are zero.
            merged.Add(input with
            {
                Last = minute.Price,
                TradeDate = string.IsNullOrWhiteSpace(minute.TradeDate)
                    ? input.TradeDate
                    : minute.TradeDate,
                Volume = minute.Volume,
                Amount = minute.Amount,
            });
        }

        return merged;
    }

    /// <summary>会话统计：优先分钟线当日开高低收；无分钟线时用日线与活跃聚合补 OHLC。</summary>
    public static IndexMarketSideSessionStats ResolveMinuteSideStats(
        IReadOnlyList<MarketMinuteBar>? bars,
        double dailyOpen,
        double dailyHigh,
        double dailyLow,
        double dailyVolume,
        double dailyAmount,
        double fallbackLast,
        double liveOpen = 0,
        double liveHigh = 0,
        double liveLow = 0,
        double liveVolume = 0,
        double liveAmount = 0)
    {
        var resolvedLiveOpen = liveOpen;
        var resolvedLiveHigh = liveHigh;
        var resolvedLiveLow = liveLow;
        // Live open, high and low are discarded when all three equal the fallback last price or
        // the last bar's price. For example, live 3000/3000/3000 with last 3000 counts as no live
        // range. Live volume and amount are kept.
        if (IsDegenerateLiveOhlc(fallbackLast, liveOpen, liveHigh, liveLow)
            || bars is { Count: > 0 }
            && IsDegenerateLiveOhlc(bars[^1].Price, liveOpen, liveHigh, liveLow))
        {
            // 开高低收均等于同一成交价时，不当作真实 OHLC 区间
            resolvedLiveOpen = 0;
            resolvedLiveHigh = 0;
            resolvedLiveLow = 0;
        }

        if (bars is { Count: > 0 })
        {
            // The bars are read as time-ordered: the first bar gives the open and the last gives
            // the latest price.
            var sessionOpen = bars[0].Price;
            var high = bars[0].Price;
            var low = bars[0].Price;
            var volumes = new double[bars.Count];
            var amounts = new double[bars.Count];
            var minuteKeys = new int[bars.Count];
            for (var index = 0; index < bars.Count; index++)
            {
                var bar = bars[index];
                if (bar.Price > high)
                {
                    high = bar.Price;
                }

                if (bar.Price < low)
                {
                    low = bar.Price;
                }

                volumes[index] = bar.Volume;
                amounts[index] = bar.Amount;
                minuteKeys[index] = bar.MinuteKey;
            }

            var latest = bars[^1];
            // The open comes from live first, then daily, then the first bar.
            var sessionOpenResolved = resolvedLiveOpen > 0
                ? resolvedLiveOpen
                : dailyOpen > 0
                    ? dailyOpen
                    : sessionOpen;
            // The high and low take the extreme among the positive candidates. For example, a bar
            // high of 3010, daily high of 3020 and live high of 0 give 3020.
            var sessionHigh = MaxPositive(high, dailyHigh, resolvedLiveHigh);
            var sessionLow = MinPositive(low, dailyLow, resolvedLiveLow);
            var sideVolume = ResolveSideVolumeOrAmount(
                liveVolume,
                dailyVolume,
                volumes,
                minuteKeys);
            var sideAmount = ResolveSideVolumeOrAmount(
                liveAmount,
                dailyAmount,
                amounts,
                minuteKeys);
            // If every candidate is missing, high and low fall back to the daily value, then to
            // the fallback last price.
            return new IndexMarketSideSessionStats(
                sessionOpenResolved > 0 ? sessionOpenResolved : dailyOpen,
                sessionHigh > 0 ? sessionHigh : dailyHigh > 0 ? dailyHigh : fallbackLast,
                sessionLow > 0 ? sessionLow : dailyLow > 0 ? dailyLow : fallbackLast,
                sideVolume,
                sideAmount,
                latest.Price > 0 ? latest.Price : fallbackLast);
        }

        // Without bars, the open may be 0 when neither live nor daily has a value. High and low
        // still fall back to the last price.
        var liveOpenResolved = resolvedLiveOpen > 0 ? resolvedLiveOpen : dailyOpen;
        var degradedHigh = MaxPositive(dailyHigh, resolvedLiveHigh);
        var degradedLow = MinPositive(dailyLow, resolvedLiveLow);
        return new IndexMarketSideSessionStats(
            liveOpenResolved,
            degradedHigh > 0 ? degradedHigh : fallbackLast,
            degradedLow > 0 ? degradedLow : fallbackLast,
            liveVolume > 0 ? liveVolume : dailyVolume,
            liveAmount > 0 ? liveAmount : dailyAmount,
            fallbackLast);
    }

    /// <summary>开/高/低均等于最新价时视为退化的活跃 OHLC，不能当成真实区间。</summary>
    public static bool IsDegenerateLiveOhlc(double last, double open, double high, double low)
    {
        // Any non-positive value means the data is missing, not degenerate.
        if (last <= 0 || open <= 0 || high <= 0 || low <= 0)
        {
            return false;
        }

        // Prices count as equal within 0.000001, which absorbs floating-point noise.
        return Math.Abs(open - last) < 0.000001d
               && Math.Abs(high - last) < 0.000001d
               && Math.Abs(low - last) < 0.000001d;
    }

    /// <summary>
    /// Values of zero or less are ignored. If none are positive, the result is 0, which callers
    /// read as missing.
    /// </summary>
    private static double MaxPositive(params double[] values)
    {
        var result = 0d;
        foreach (var value in values)
        {
            if (value <= 0)
            {
                continue;
            }

            if (result <= 0 || value > result)
            {
                result = value;
            }
        }

        return result;
    }

    private static double MinPositive(params double[] values)
    {
        var result = 0d;
        foreach (var value in values)
        {
            if (value <= 0)
            {
                continue;
            }

            if (result <= 0 || value < result)
            {
                result = value;
            }
        }

        return result;
    }

    /// <summary>优先活跃聚合，其次日线；分钟序列看似逐根量时不作为会话总量。</summary>
    public static double ResolveSideVolumeOrAmount(
        double live,
        double daily,
        IReadOnlyList<double>? series,
        IReadOnlyList<int>? minuteKeys)
    {
        // Live wins over daily. The minute series is used only when both are missing.
        if (live > 0)
        {
            return live;
        }

        if (daily > 0)
        {
            return daily;
        }

        if (series == null || series.Count == 0)
        {
            return 0;
        }

        // A series that looks like per-bar volumes gives 0 instead of a misleading total.
        if (IndexMarketOhlcAggregator.LooksLikePerBarVolumes(series, series.Count))
        {
            return 0;
        }

        // The same series fills both arguments and only the Volume total is read, which lets this
        // one method serve for amounts as well.
        return IndexMarketOhlcAggregator.ResolveSessionTotals(series, series, series.Count, minuteKeys).Volume;
    }
}
