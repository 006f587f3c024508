/*
 * Holds the view state of a trend chart over indexed points: a visible window for panning and
 * zooming, a hovered point, a benchmark index, and a two-edge statistics range drawn with the left
 * button. Pointer handlers clamp indexes into [0, total-1] and update hover first. They then drive
 * the range through the states None, Prepare (hovering near an edge) and SettingLeft or
 * SettingRight (dragging an edge). A press starts or grabs an edge, moves drag it, and a release
 * or exit commits it through FinalizeStatAreaEdit. Every mutator reports whether anything changed.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Holds inclusive point indexes. The getters that build this value order them with Min and Max, so
/// StartIndex &lt;= EndIndex.
/// </summary>
public readonly record struct FundDetailTrendStatArea(int StartIndex, int EndIndex);

/// <summary>
/// Computed by BuildMenuState from the point count and whether a committed range exists.
/// </summary>
public readonly record struct FundDetailTrendMenuState(
    bool CanOpenRangeStats,
    bool CanCancelRangeStats,
    bool CanExportData);

public sealed class FundDetailTrendInteractionController
{
    /// <summary>
    /// The floor for zooming in. Zoom caps it at the total count, so a series of 5 points is shown
    /// whole and cannot be zoomed in.
    /// </summary>
    private const int MinVisibleCount = 12;

    private int _totalCount;
    private int _visibleStart;
    private int _visibleCount;
    /// <summary>
    /// The value -1 means no hovered point. ShiftIndex leaves -1 values untouched when points are
    /// prepended.
    /// </summary>
    private int _hoverIndex = -1;
    private int _benchmarkIndex = -1;
    private bool _hasStatArea;
    /// <summary>
    /// The edge indexes can be out of order for a while. For example, with a range of 10..11 and
    /// tolerance 3, a press at 12 grabs the left edge and moves it past the right edge. Readers
    /// therefore normalize with Min and Max.
    /// </summary>
    private int _statAreaStartIndex;
    private int _statAreaEndIndex;
    private bool _hasPendingRangeStart;
    private int _pendingRangeStartIndex = -1;
    private FundDetailTrendStatAreaSetState _statAreaSetState = FundDetailTrendStatAreaSetState.None;
    private bool _isLeftPointerDown;
    /// <summary>
    /// Compared on release to tell a click in place from a drag. It also stands in for the release
    /// index when the caller passes a negative one.
    /// </summary>
    private int _leftPointerDownIndex = -1;

    public int VisibleStart => _visibleStart;

    public int VisibleCount => _visibleCount;

    public int VisibleCenterIndex
    {
        get
        {
            if (_totalCount <= 0 || _visibleCount <= 0)
            {
                return -1;
            }

            // Example: start 10 and count 20 give 10 + 19/2 = 19. For an even count this is the
            // lower of the two middle points.
            return ClampIndex(_visibleStart + (_visibleCount - 1) / 2);
        }
    }

    public int HoverIndex => _hoverIndex;

    public int BenchmarkIndex => _benchmarkIndex;

    public int? PendingRangeStartIndex
        => _hasPendingRangeStart
            ? _pendingRangeStartIndex
            : null;

    public FundDetailTrendStatAreaSetState StatAreaSetState => _statAreaSetState;

    public FundDetailTrendStatArea? StatArea
    {
        get
        {
            if (!_hasStatArea)
            {
                return null;
            }

            var start = Math.Min(_statAreaStartIndex, _statAreaEndIndex);
            var end = Math.Max(_statAreaStartIndex, _statAreaEndIndex);
            return new FundDetailTrendStatArea(start, end);
        }
    }

    /// <summary>
    /// During an edge drag this reports the live normalized bounds without checking _hasStatArea.
    /// Otherwise it is the committed StatArea. It is null when there are no points.
    /// </summary>
    public FundDetailTrendStatArea? ActiveStatArea
    {
        get
        {
            if (_totalCount <= 0)
            {
                return null;
            }

            if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight)
            {
                var start = Math.Min(_statAreaStartIndex, _statAreaEndIndex);
                var end = Math.Max(_statAreaStartIndex, _statAreaEndIndex);
                return new FundDetailTrendStatArea(start, end);
            }

            return StatArea;
        }
    }

    public void Reset(int totalCount)
    {
        // A negative count is treated as zero. After the reset the window covers the whole series,
        // and hover, benchmark, range and drag state are all dropped.
        _totalCount = Math.Max(0, totalCount);
        _visibleStart = 0;
        _visibleCount = _totalCount;
        _hoverIndex = -1;
        _benchmarkIndex = -1;
        _hasStatArea = false;
        _statAreaStartIndex = 0;
        _statAreaEndIndex = 0;
        _hasPendingRangeStart = false;
        _pendingRangeStartIndex = -1;
        _statAreaSetState = FundDetailTrendStatAreaSetState.None;
        _isLeftPointerDown = false;
        _leftPointerDownIndex = -1;
    }

    /// <summary>
    /// A right press only updates hover and the Prepare state. A left press records the press index
    /// and starts a range edit. That left state stays set until OnPointerReleased runs.
    /// </summary>
    public bool OnPointerPressed(int index, bool isLeftButton, int edgeTolerance)
    {
        if (_totalCount <= 0)
        {
            return false;
        }

        var clamped = ClampIndex(index);
        var changed = UpdateHoverIndex(clamped);
        if (!isLeftButton)
        {
            changed |= UpdatePrepareState(clamped, edgeTolerance);
            return changed;
        }

        _isLeftPointerDown = true;
        _leftPointerDownIndex = clamped;
        changed |= BeginStatAreaEdit(clamped, edgeTolerance);
        return changed;
    }

    public bool OnPointerMoved(int index, bool isLeftButton, int edgeTolerance)
    {
        if (_totalCount <= 0)
        {
            return false;
        }

        var clamped = ClampIndex(index);
        var changed = UpdateHoverIndex(clamped);
        // While the left button is held, moves only drag the grabbed edge. Prepare is not
        // re-evaluated until release.
        if (_isLeftPointerDown)
        {
            changed |= UpdateStatAreaEdit(clamped);
            return changed;
        }

        // An edit left open without the button held is committed first, because UpdatePrepareState
        // does nothing while a Setting state is active.
        if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight)
        {
            changed |= FinalizeStatAreaEdit();
        }

        changed |= UpdatePrepareState(clamped, edgeTolerance);
        return changed;
    }

    public bool OnPointerReleased(int index)
    {
        if (_totalCount <= 0)
        {
            return false;
        }

        var changed = false;
        // A negative release index falls back to the press index. With no press either, it stays
        // -1 and hover is left as it is.
        var clamped = index >= 0 ? ClampIndex(index) : _leftPointerDownIndex;
        if (clamped >= 0)
        {
            changed |= UpdateHoverIndex(clamped);
        }

        if (_isLeftPointerDown)
        {
            // The commit must run before the drag flags are reset. FinalizeStatAreaEdit keeps a
            // zero-width area only while _isLeftPointerDown is still true.
            changed |= FinalizeLeftClickOrDrag(clamped);
            ResetLeftPointerDragState();
            return changed;
        }

        if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight)
        {
            changed |= FinalizeStatAreaEdit();
        }

        return changed;
    }

    public bool ClearHover()
    {
        // Unlike OnPointerExited, this touches only hover and leaves any range edit or Prepare
        // state in place.
        if (_hoverIndex == -1)
        {
            return false;
        }

        _hoverIndex = -1;
        return true;
    }

    public bool OnPointerExited()
    {
        var changed = false;

        if (_hoverIndex != -1)
        {
            _hoverIndex = -1;
            changed = true;
        }

        // Leaving the canvas drops the near-edge Prepare state, which would otherwise stay set
        // until the next move.
        if (_statAreaSetState == FundDetailTrendStatAreaSetState.Prepare)
        {
            _statAreaSetState = FundDetailTrendStatAreaSetState.None;
            changed = true;
        }
        else if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight)
        {
            // Keep last dragged area when pointer leaves canvas unexpectedly.
            changed |= FinalizeStatAreaEdit();
        }

        return changed;
    }

    public bool Pan(int offset)
    {
        if (_totalCount <= 0 || _visibleCount <= 0 || offset == 0)
        {
            return false;
        }

        // Example: total 100, visible 30, start 60 and offset +20 give a clamp to maxStart 70.
        // Repeating the pan returns false because start stays at 70.
        var maxStart = Math.Max(0, _totalCount - _visibleCount);
        var nextStart = Math.Clamp(_visibleStart + offset, 0, maxStart);
        if (nextStart == _visibleStart)
        {
            return false;
        }

        _visibleStart = nextStart;
        return true;
    }

    /// <summary>
    /// 在路径前端插入 N 个新点，并把可见窗口、标记索引一起整体右移 N。
    /// 当前可见窗口按原样重新显示更新后的底部历史，不额外跳到最新值。
    /// </summary>
    public void PrependBars(int count)
    {
        // Ignored on an empty series, so the first batch of points has to arrive through Reset.
        if (count <= 0 || _totalCount <= 0)
        {
            return;
        }

        _totalCount += count;
        _visibleStart += count;
        ShiftIndex(count, ref _hoverIndex);
        ShiftIndex(count, ref _benchmarkIndex);
        ShiftIndex(count, ref _leftPointerDownIndex);
        ShiftIndex(count, ref _statAreaStartIndex);
        ShiftIndex(count, ref _statAreaEndIndex);
        ShiftIndex(count, ref _pendingRangeStartIndex);

        var maxStart = Math.Max(0, _totalCount - _visibleCount);
        _visibleStart = Math.Clamp(_visibleStart, 0, maxStart);
    }

    /// <summary>
    /// Moves only real indexes and keeps -1 meaning none. Example: a hover of 7 with count 5
    /// becomes 12.
    /// </summary>
    private static void ShiftIndex(int count, ref int index)
    {
        if (index >= 0)
        {
            index += count;
        }
    }

    public bool Zoom(bool zoomIn, int anchorIndex)
    {
        if (_totalCount < 2 || _visibleCount < 2)
        {
            return false;
        }

        // The minimum is min(12, total). With 8 points the target is clamped to 8, which equals
        // the current full window, so zooming in returns false.
        var minVisibleCount = Math.Min(Math.Max(2, MinVisibleCount), _totalCount);
        // Each step is one eighth of the current window, and at least 1. Example: 80 visible
        // points become 70 when zooming in and 90 when zooming out.
        var zoomStep = Math.Max(1, _visibleCount / 8);
        var targetCount = zoomIn
            ? _visibleCount - zoomStep
            : _visibleCount + zoomStep;
        targetCount = Math.Clamp(targetCount, minVisibleCount, _totalCount);

        if (targetCount == _visibleCount)
        {
            return false;
        }

        // A negative anchor means the window centre. The anchor keeps its relative position in the
        // window across the zoom.
        var anchor = anchorIndex < 0
            ? VisibleCenterIndex
            : ClampIndex(anchorIndex);
        var anchorRatio = _visibleCount <= 1
            ? 0.5
            : (double)(anchor - _visibleStart) / (_visibleCount - 1);
        // Example: start 40, count 80, anchor 80, zooming in. The target is 70, the ratio is 40/79
        // ≈ 0.506, and round(0.506 * 69) = 35. The new start is 45, so the anchor stays near the
        // middle.
        var nextStart = anchor - (int)Math.Round(anchorRatio * (targetCount - 1));
        var maxStart = Math.Max(0, _totalCount - targetCount);
        nextStart = Math.Clamp(nextStart, 0, maxStart);

        _visibleStart = nextStart;
        _visibleCount = targetCount;
        return true;
    }

    public bool SetBenchmarkIndex(int index)
    {
        if (_totalCount <= 0)
        {
            return false;
        }

        var clamped = ClampIndex(index);
        // Setting the same point again returns false, so repeated clicks on that point report no
        // change.
        if (_benchmarkIndex == clamped)
        {
            return false;
        }

        _benchmarkIndex = clamped;
        return true;
    }

    /// <summary>
    /// Sets the range directly. Example: with total 20, SetStatArea(30, 5) clamps to 19 and 5 and
    /// swaps them to 5..19. A single-point result clears the range instead.
    /// </summary>
    public bool SetStatArea(int startIndex, int endIndex)
    {
        if (_totalCount < 2)
        {
            return false;
        }

        var start = ClampIndex(startIndex);
        var end = ClampIndex(endIndex);
        if (start > end)
        {
            (start, end) = (end, start);
        }

        if (start == end)
        {
            return ClearStatArea();
        }

        // This also counts as a change when only a pending start or an edit state is being
        // dropped.
        var changed = !_hasStatArea
                      || _statAreaStartIndex != start
                      || _statAreaEndIndex != end
                      || _hasPendingRangeStart
                      || _statAreaSetState != FundDetailTrendStatAreaSetState.None;

        _hasStatArea = true;
        _statAreaStartIndex = start;
        _statAreaEndIndex = end;
        _hasPendingRangeStart = false;
        _pendingRangeStartIndex = -1;
        _statAreaSetState = FundDetailTrendStatAreaSetState.None;
        return changed;
    }

    public bool ClearStatArea()
    {
        // Only the flags are reset. The stored edge indexes remain but are ignored while
        // _hasStatArea is false.
        var changed = _hasStatArea
                      || _hasPendingRangeStart
                      || _statAreaSetState != FundDetailTrendStatAreaSetState.None;
        _hasStatArea = false;
        _hasPendingRangeStart = false;
        _pendingRangeStartIndex = -1;
        _statAreaSetState = FundDetailTrendStatAreaSetState.None;
        return changed;
    }

    /// <summary>
    /// Example: plotLeft 50, width 200, x 150, 11 visible points starting at 20. The ratio is 0.5,
    /// the local index is round(0.5 * 10) = 5, and the result is 25. An x outside the plot clamps
    /// to the nearest visible end.
    /// </summary>
    public int MapPlotXToIndex(double x, double plotLeft, double plotWidth)
    {
        if (_totalCount <= 0 || _visibleCount <= 0)
        {
            return -1;
        }

        if (plotWidth <= 0.0001)
        {
            // A width of almost zero maps every x to the first visible point.
            return _visibleStart;
        }

        var ratio = Math.Clamp((x - plotLeft) / plotWidth, 0.0, 1.0);
        var localIndex = _visibleCount <= 1
            ? 0
            : (int)Math.Round(ratio * (_visibleCount - 1));
        return ClampIndex(_visibleStart + localIndex);
    }

    public FundDetailTrendMenuState BuildMenuState()
    {
        // Cancelling needs only a committed range. Opening range statistics also needs at least
        // two points.
        var hasStatArea = _hasStatArea;
        return new FundDetailTrendMenuState(
            CanOpenRangeStats: _totalCount >= 2 && hasStatArea,
            CanCancelRangeStats: hasStatArea,
            CanExportData: _totalCount > 0);
    }

    private bool FinalizeLeftClickOrDrag(int index)
    {
        var changed = false;
        // A press away from the edges leaves a zero-width area at the press index. Releasing on
        // that same index removes the range entirely. So a plain left click away from the edges
        // clears an existing selection.
        if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight
            && _hasStatArea
            && _statAreaStartIndex == _statAreaEndIndex
            && _leftPointerDownIndex == index)
        {
            var changedInZeroWidthMode = _hasStatArea
                                         || _hasPendingRangeStart
                                         || _statAreaSetState != FundDetailTrendStatAreaSetState.None;
            _hasStatArea = false;
            _hasPendingRangeStart = false;
            _pendingRangeStartIndex = -1;
            _statAreaSetState = FundDetailTrendStatAreaSetState.None;
            return changedInZeroWidthMode;
        }

        changed = FinalizeStatAreaEdit();

        // Any left release also drops a pending range start.
        if (_hasPendingRangeStart)
        {
            _hasPendingRangeStart = false;
            _pendingRangeStartIndex = -1;
            changed = true;
        }

        return changed;
    }

    private bool FinalizePendingRangeSelection(int index)
    {
        var clamped = ClampIndex(index);
        var changed = _hasStatArea
                      || _hasPendingRangeStart
                      || _statAreaSetState != FundDetailTrendStatAreaSetState.None;

        _hasStatArea = false;
        _statAreaSetState = FundDetailTrendStatAreaSetState.None;
        if (_hasPendingRangeStart)
        {
            if (_pendingRangeStartIndex == clamped)
            {
                _hasPendingRangeStart = false;
                _pendingRangeStartIndex = -1;
                return changed;
            }

            var start = Math.Min(_pendingRangeStartIndex, clamped);
            var end = Math.Max(_pendingRangeStartIndex, clamped);
            _hasPendingRangeStart = false;
            _pendingRangeStartIndex = -1;

            if (start != end)
            {
                _hasStatArea = true;
                _statAreaStartIndex = start;
                _statAreaEndIndex = end;
            }

            return true;
        }

        _hasPendingRangeStart = true;
        _pendingRangeStartIndex = clamped;
        return true;
    }

    private void ResetLeftPointerDragState()
    {
        _isLeftPointerDown = false;
        _leftPointerDownIndex = -1;
    }

    private bool UpdateHoverIndex(int index)
    {
        if (_hoverIndex == index)
        {
            return false;
        }

        _hoverIndex = index;
        return true;
    }

    private bool BeginStatAreaEdit(int index, int edgeTolerance)
    {
        var changed = false;
        // The tolerance is at least one point, so an edge can also be grabbed from the
        // neighbouring index.
        var tolerance = Math.Max(1, edgeTolerance);

        // The left edge is checked first, so it wins when both edges are within tolerance, as on a
        // narrow range. A grabbed edge snaps to the press index.
        if (_hasStatArea && IsNear(index, _statAreaStartIndex, tolerance))
        {
            if (_statAreaSetState != FundDetailTrendStatAreaSetState.SettingLeft)
            {
                _statAreaSetState = FundDetailTrendStatAreaSetState.SettingLeft;
                changed = true;
            }

            if (_statAreaStartIndex != index)
            {
                _statAreaStartIndex = index;
                changed = true;
            }

            return changed;
        }

        if (_hasStatArea && IsNear(index, _statAreaEndIndex, tolerance))
        {
            if (_statAreaSetState != FundDetailTrendStatAreaSetState.SettingRight)
            {
                _statAreaSetState = FundDetailTrendStatAreaSetState.SettingRight;
                changed = true;
            }

            if (_statAreaEndIndex != index)
            {
                _statAreaEndIndex = index;
                changed = true;
            }

            return changed;
        }

        // A press away from both edges replaces the old range with a zero-width one at the press
        // index. It uses SettingRight, so dragging right widens it at once. Dragging left swaps
        // the edges in UpdateRightStatAreaEdge.
        if (!_hasStatArea || _statAreaStartIndex != index || _statAreaEndIndex != index)
        {
            _hasStatArea = true;
            _statAreaStartIndex = index;
            _statAreaEndIndex = index;
            changed = true;
        }

        if (_statAreaSetState != FundDetailTrendStatAreaSetState.SettingRight)
        {
            _statAreaSetState = FundDetailTrendStatAreaSetState.SettingRight;
            changed = true;
        }

        return changed;
    }

    private bool UpdateStatAreaEdit(int index)
    {
        return _statAreaSetState switch
        {
            FundDetailTrendStatAreaSetState.SettingLeft => UpdateLeftStatAreaEdge(index),
            FundDetailTrendStatAreaSetState.SettingRight => UpdateRightStatAreaEdge(index),
            _ => false
        };
    }

    private bool UpdateLeftStatAreaEdge(int index)
    {
        var changed = false;
        if (_statAreaStartIndex != index)
        {
            _statAreaStartIndex = index;
            changed = true;
        }

        // Dragging the left edge past the right swaps the indexes and which edge is being edited,
        // so the drag continues naturally and the fixed edge stays.
        if (_statAreaStartIndex > _statAreaEndIndex)
        {
            (_statAreaStartIndex, _statAreaEndIndex) = (_statAreaEndIndex, _statAreaStartIndex);
            _statAreaSetState = FundDetailTrendStatAreaSetState.SettingRight;
            changed = true;
        }

        return changed;
    }

    private bool UpdateRightStatAreaEdge(int index)
    {
        var changed = false;
        if (_statAreaEndIndex != index)
        {
            _statAreaEndIndex = index;
            changed = true;
        }

        // Example: area 10..10 in SettingRight, then a move to 6. The end becomes 6, which is
        // below the start of 10, so the edges swap to 6..10. The state becomes SettingLeft, so
        // further moves drive the edge at 6.
        if (_statAreaEndIndex < _statAreaStartIndex)
        {
            (_statAreaStartIndex, _statAreaEndIndex) = (_statAreaEndIndex, _statAreaStartIndex);
            _statAreaSetState = FundDetailTrendStatAreaSetState.SettingLeft;
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// Commits an edge drag. It normalizes the bounds and always returns the state to None.
    /// </summary>
    private bool FinalizeStatAreaEdit()
    {
        if (_statAreaSetState is not FundDetailTrendStatAreaSetState.SettingLeft and not FundDetailTrendStatAreaSetState.SettingRight)
        {
            return false;
        }

        var start = Math.Min(_statAreaStartIndex, _statAreaEndIndex);
        var end = Math.Max(_statAreaStartIndex, _statAreaEndIndex);
        var changed = _statAreaSetState != FundDetailTrendStatAreaSetState.None;
        _statAreaSetState = FundDetailTrendStatAreaSetState.None;
        if (start == end)
        {
            // A left-button click creates a degenerate area; keep it only for its own drag.
            if (_isLeftPointerDown)
            {
                if (!_hasStatArea || _statAreaStartIndex != start || _statAreaEndIndex != end)
                {
                    _hasStatArea = true;
                    _statAreaStartIndex = start;
                    _statAreaEndIndex = end;
                    changed = true;
                }

                return changed;
            }

            // Without a held button, a zero-width result removes the range.
            if (_hasStatArea)
            {
                _hasStatArea = false;
                changed = true;
            }

            return changed;
        }

        if (!_hasStatArea || _statAreaStartIndex != start || _statAreaEndIndex != end)
        {
            _hasStatArea = true;
            _statAreaStartIndex = start;
            _statAreaEndIndex = end;
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// Sets Prepare when the point lies within tolerance of either committed edge, and None
    /// otherwise. It does nothing during a drag.
    /// </summary>
    private bool UpdatePrepareState(int index, int edgeTolerance)
    {
        if (_statAreaSetState is FundDetailTrendStatAreaSetState.SettingLeft or FundDetailTrendStatAreaSetState.SettingRight)
        {
            return false;
        }

        var next = FundDetailTrendStatAreaSetState.None;
        if (_hasStatArea)
        {
            var tolerance = Math.Max(1, edgeTolerance);
            if (IsNear(index, _statAreaStartIndex, tolerance) || IsNear(index, _statAreaEndIndex, tolerance))
            {
                next = FundDetailTrendStatAreaSetState.Prepare;
            }
        }

        if (next == _statAreaSetState)
        {
            return false;
        }

        _statAreaSetState = next;
        return true;
    }

    private bool IsNear(int index, int target, int tolerance)
    {
        // Example: index 12, target 10 and tolerance 2 count as near. A tolerance of 0 or less
        // counts as 1.
        return Math.Abs(index - target) <= Math.Max(1, tolerance);
    }

    private int ClampIndex(int index)
    {
        if (_totalCount <= 0)
        {
            // On an empty series this yields 0, which is not a valid point.
            return 0;
        }

        return Math.Clamp(index, 0, _totalCount - 1);
    }
}
