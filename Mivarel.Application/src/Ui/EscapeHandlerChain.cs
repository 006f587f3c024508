using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Application.Ui;

/// <summary>
/// ESC 优先级链中的单个处理器。
/// </summary>
public interface IEscapeHandler
{
    /// <summary>判定优先级；小值优先。优先级相同的处理器按注册顺序执行。</summary>
    int Order { get; }

    /// <summary>尝试处理 ESC；返回 <c>true</c> 表示已处理（事件应被吞掉），<c>false</c> 表示交给下一个处理器。</summary>
    bool TryHandle();
}

/// <summary>
/// 基于委托的 ESC 处理器，避免 service 依赖 UI 框架或 WPF 类型。
/// </summary>
public sealed class DelegateEscapeHandler : IEscapeHandler
{
    private readonly Func<bool> _tryHandle;

    public DelegateEscapeHandler(int order, Func<bool> tryHandle)
    {
        Order = order;
        _tryHandle = tryHandle ?? throw new ArgumentNullException(nameof(tryHandle));
    }

    public int Order { get; }

    public bool TryHandle() => _tryHandle();
}

/// <summary>
/// ESC 优先级链运行器。把链路从 UI 事件处理器中抽出，便于直接用集成测试覆盖。
/// </summary>
public static class EscapeHandlerChain
{
    /// <summary>遍历处理器（按 <see cref="IEscapeHandler.Order"/> 升序），返回第一个处理成功的处理器结果。</summary>
    public static bool TryHandle(IEnumerable<IEscapeHandler> handlers)
    {
        ArgumentNullException.ThrowIfNull(handlers);

        // OrderBy is a stable sort, so handlers with equal Order run in the order they were given.
        foreach (var handler in handlers.OrderBy(h => h.Order))
        {
            // Stops at the first handler that returns true; later handlers are not called at all.
            if (handler.TryHandle())
            {
                return true;
            }
        }

        // False when no handler claims the key, and also for an empty list, so the caller lets the
        // event go on.
        return false;
    }
}
