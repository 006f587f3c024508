/*
 * Holds three uniform thickness constants: 0, 1 and 8.
 */
namespace Mivarel.Presentation;

public static class AccountAssetsLayoutPresenter
{
    public const double ThicknessUniform0 = 0;
    public const double ThicknessUniform1 = 1;
    public const double ThicknessUniform8 = 8;
}
