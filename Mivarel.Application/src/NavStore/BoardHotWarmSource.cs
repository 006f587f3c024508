using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// Picks where hot board warm-up data is read from.
/// </summary>
public enum BoardHotWarmSource
{
    /// <summary>活跃包 bin + 二进制 key 配置齐全，可解密读包。</summary>
    BinaryPackage,

    /// <summary>无可用 bin 主旁路时的轻量落盘（含开发/无 registry 映射等场景）。</summary>
    NonBinaryFallback,
}
