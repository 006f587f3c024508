/*
 * Sends a presence heartbeat for a user, identified by access token, user id and user name.
 */
namespace Mivarel.Application.AppNode;

public interface IAppNodePresenceClient
{
    Task SendHeartbeatAsync(string accessToken, string userId, string userName, CancellationToken cancellationToken);
}
