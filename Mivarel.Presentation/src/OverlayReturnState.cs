namespace Mivarel.Presentation;

/// <summary>
/// Records which list an overlay should return to after it closes.
/// </summary>
public sealed class OverlayReturnState
{
    /// <summary>
    /// Set, Clear and direct assignment all go through this property, so the three flags below
    /// always reflect its current value.
    /// </summary>
    public OverlayReturnTarget Target { get; set; }

    public bool HasTarget => Target != OverlayReturnTarget.None;

    public bool IsManagerList => Target == OverlayReturnTarget.ManagerList;

    public bool IsCompanyList => Target == OverlayReturnTarget.CompanyList;

    public void Set(OverlayReturnTarget target) => Target = target;

    /// <summary>
    /// Clearing makes HasTarget false; None is the only value that means no return target.
    /// </summary>
    public void Clear() => Target = OverlayReturnTarget.None;
}
