/*
 * Tracks one drag of the floating stats panel, bound to a single pointer. Begin records the
 * pointer relative to the panel's current offset, TryMove turns later pointer positions into
 * offsets clamped to the maxima, and End closes the session. Moves or ends from any other pointer
 * are ignored.
 */
namespace Mivarel.Presentation;

/// <summary>迷你统计面板「拖动到自由位置」的会话状态（指针绑定）。</summary>
public sealed class FundDetailTrendRangeStatsPanelDragState
{
    private bool _active;
    private uint _pointerId;
    private double _anchorX;
    private double _anchorY;
    private double _maxX;
    private double _maxY;

    public bool IsActive => _active;
    public uint PointerId => _pointerId;
    public double AnchorX => _anchorX;
    public double AnchorY => _anchorY;
    public double MaxX => _maxX;
    public double MaxY => _maxY;
    public bool UserMoved { get; set; }

    public void Begin(uint pointerId, double pointerX, double pointerY, double offsetX, double offsetY,
        double maxX, double maxY)
    {
        _active = true;
        _pointerId = pointerId;
        // Storing pointer minus offset keeps the grab point fixed. For example, pointer 150 with
        // offset 100 gives anchor 50, so a later pointer at 170 yields offset 120.
        _anchorX = pointerX - offsetX;
        _anchorY = pointerY - offsetY;
        _maxX = maxX;
        _maxY = maxY;
    }

    public bool TryMove(uint pointerId, double pointerX, double pointerY, out double offsetX, out double offsetY)
    {
        offsetX = 0;
        offsetY = 0;
        if (!_active || pointerId != _pointerId)
            return false;

        (offsetX, offsetY) = FundDetailTrendFloatPanelLayoutPresenter.ClampOffset(
            pointerX - _anchorX,
            pointerY - _anchorY,
            _maxX,
            _maxY);
        UserMoved = true;
        return true;
    }

    public bool End(uint pointerId)
    {
        if (!_active || pointerId != _pointerId)
            return false;

        _active = false;
        _pointerId = 0;
        return true;
    }
}
