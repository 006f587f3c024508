/*
 * Three grades numbered 0 to 2, with Healthy as the default.
 */
namespace Mivarel.Presentation;

/// <summary>账户百分制健康分的等级。</summary>
public enum AccountHealthGrade
{
    Healthy,
    Watch,
    Risk
}
