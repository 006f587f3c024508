/*
 * Carries a nav store's availability and data root, plus optional version, database and directory
 * paths, as one immutable value.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

public sealed record NavStoreVersionContext(
    NavStoreAvailability Availability,
    string DataRoot,
    string? ActiveVersion,
    string? VersionRoot,
    string? LatestDbPath,
    string? MetaDbPath,
    string? HistoryDirectory,
    string? EventsDirectory = null);
