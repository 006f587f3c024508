/*
 * Tracks which pointer owns an active left-button gesture. Matches succeeds only while that
 * gesture is active and for the same id. ClearAndUnsuppress also resets SuppressNextRightTap,
 * which Clear leaves untouched.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Left-button drag and transient right-click suppression after drag.
/// </summary>
public sealed class FundDetailTrendLeftPointerState
{
    private bool _active;
    private uint _pointerId;

    public bool IsActive => _active;

    public uint PointerId => _pointerId;

    public bool SuppressNextRightTap { get; set; }

    public bool Matches(uint pointerId) => _active && pointerId == _pointerId;

    public void Begin(uint pointerId)
    {
        _active = true;
        _pointerId = pointerId;
    }

    public void Clear()
    {
        _active = false;
        _pointerId = 0;
    }

    public void ClearAndUnsuppress()
    {
        Clear();
        SuppressNextRightTap = false;
    }
}
