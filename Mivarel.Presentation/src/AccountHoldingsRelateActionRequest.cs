using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>持仓行右键「关联」菜单分发请求（纯 Presentation 数据，无 UI 类型）。</summary>
public sealed record AccountHoldingsRelateActionRequest(
    AccountHoldingsRelateAction Action,
    AccountPositionItem Position);
