/*
 * Board load states. Loaded and RepositoryFailure are aliases for Ready and Unavailable.
 */
namespace Mivarel.Application;

public enum NavBoardAvailability
{
    Ready = 0,
    Empty = 1,
    Unavailable = 2,
    Loaded = Ready,
    RepositoryFailure = Unavailable,
}
