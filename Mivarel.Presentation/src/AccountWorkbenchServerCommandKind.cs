/*
 * Four command kinds numbered 0 to 3, with None as the default.
 */
namespace Mivarel.Presentation;

/// <summary>待定工作台路由所等待的服务端命令。</summary>
public enum AccountWorkbenchServerCommandKind
{
    None,
    AccountCreate,
    FundsWrite,
    TradeWrite
}
