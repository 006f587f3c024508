/*
 * Two verdicts only: FullClear (0, the default) or StructureSuppressed.
 */
namespace Mivarel.Presentation;

/// <summary>报价表变更闸门的结论。</summary>
public enum IndexMarketQuoteBoardMutateKind
{
    FullClear,
    StructureSuppressed
}
