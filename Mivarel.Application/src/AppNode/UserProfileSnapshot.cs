namespace Mivarel.Application.AppNode;

/// <summary>
/// 检索到的用户档案快照对象
/// </summary>
public sealed record UserProfileSnapshot(
    string UserId,
    string Username,
    string Email,
    string Mobileno,
    string Landline,
    string WorkUnit);
