namespace Mivarel.Presentation;

/// <summary>
/// 诊断结论的严重度；数值越大越严重（用于排序）。
/// </summary>
public enum AccountDiagnosisSeverity
{
    Ok,
    Warn,
    Alert
}
