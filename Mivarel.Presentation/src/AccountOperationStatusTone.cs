/*
 * Six tones numbered 0 to 5 in declaration order, with Default at zero.
 */
namespace Mivarel.Presentation;

/// <summary>账户中心操作状态行的色调（Default 为未赋值时的初值）。</summary>
public enum AccountOperationStatusTone
{
    Default,
    Neutral,
    Progress,
    Running,
    Success,
    Error
}
