/*
 * Tracks a right-button pan gesture for one pointer. TrySamplePan stays silent until the total
 * movement from the start reaches the drag threshold, then reports movement since the last sample.
 * PanRemainder is zeroed by Begin and Reset and is kept here for callers to carry between samples.
 */
namespace Mivarel.Presentation;

/// <summary>行情趋势区域右键拖拽横向平移的待拖拽状态。</summary>
public sealed class FundDetailTrendRightPointerPanState
{
    private bool _active;
    private uint _pointerId;
    private double _startX;
    private double _lastX;
    private double _panRemainder;
    private bool _dragged;

    public bool IsActive => _active;
    public uint PointerId => _pointerId;
    public double StartX => _startX;
    public double LastX => _lastX;
    public double PanRemainder
    {
        get => _panRemainder;
        set => _panRemainder = value;
    }
    public bool Dragged => _dragged;

    public bool Matches(uint pointerId)
        => _active && pointerId == _pointerId;

    public void Begin(uint pointerId, double x)
    {
        _active = true;
        _pointerId = pointerId;
        _startX = x;
        _lastX = x;
        _panRemainder = 0;
        _dragged = false;
    }

    /// <summary>返回是否应走平移链路；<paramref name="deltaX"/> 为本帧相对上一采样的增量。</summary>
    public bool TrySamplePan(double currentX, out double deltaX)
    {
        deltaX = 0;
        if (!_active)
            return false;

        double dragDistance = currentX - _startX;
        // Once the threshold has been passed, later samples keep panning even if the pointer moves
        // back near the start.
        if (!_dragged && !FundDetailTrendPanPresenter.ExceedsDragThreshold(dragDistance))
            return false;

        // The first reported delta is measured from the start position, so the movement made below
        // the threshold is not lost.
        deltaX = currentX - _lastX;
        _dragged = true;
        _lastX = currentX;
        return true;
    }

    public void Reset()
    {
        _active = false;
        _pointerId = 0;
        _startX = 0;
        _lastX = 0;
        _panRemainder = 0;
        _dragged = false;
    }
}
