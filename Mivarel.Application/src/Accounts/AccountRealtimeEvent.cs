/*
 * Describes one realtime account event, with every field kept as text.
 */
namespace Mivarel.Application.Accounts;

public sealed record AccountRealtimeEvent(
    string EventId,
    string EventType,
    string SnapshotVersion,
    string OccurredAt,
    string PayloadJson);
