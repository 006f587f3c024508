/*
 * Seven kinds numbered 0 to 6; an unset value reads as Unknown.
 */
namespace Mivarel.Presentation;

/// <summary>账户远程调用失败的分类（决定文案与重连退避）。</summary>
public enum AccountFailureKind
{
    Unknown,
    Timeout,
    Network,
    Unauthorized,
    TooManyRequests,
    ServerError,
    ClientError
}
