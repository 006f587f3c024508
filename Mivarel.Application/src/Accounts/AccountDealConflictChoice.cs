/*
 * Choice for settling a deal conflict: keep the local side or the remote side.
 */
namespace Mivarel.Application.Accounts;

public enum AccountDealConflictChoice
{
    KeepLocal = 0,
    KeepRemote = 1,
}
