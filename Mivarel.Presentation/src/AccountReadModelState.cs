using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 账户 ReadModel 的共享状态（单一可测快照）。
/// </summary>
public sealed class AccountReadModelState
{
    /// <summary>
    /// Mutable and shared. Setting null has the same effect as Clear, and HasModel follows it
    /// immediately.
    /// </summary>
    public AccountReadModel? Model { get; set; }

    public bool HasModel => Model != null;

    /// <summary>无模型时为空串，避免对投影 <see cref="AccountReadModel.Snapshot"/> 的空引用。</summary>
    public string SnapshotVersion => Model?.Snapshot.SnapshotVersion ?? string.Empty;

    public void Clear() => Model = null;
}
