namespace Mivarel.Presentation;

/// <summary>
/// 净值包安装后是否重放已打开的基金详情走势。
/// </summary>
public enum NavBinOpenDetailTrendReapplyDecision
{
    Skip,
    Reapply
}
