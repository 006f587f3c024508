namespace Mivarel.Presentation;

/// <summary>账户诊断结论的严重程度；数值按 Ok &lt; Warn &lt; Alert 排序。</summary>
public enum AccountDiagnosisSeverity
{
    Ok,
    Warn,
    Alert
}
