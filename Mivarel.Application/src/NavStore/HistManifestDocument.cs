/*
 * JSON form of a history manifest: schema number, active version, updated-at value and fund
 * entries keyed by string, under snake_case property names.
 */
using System.Text.Json.Serialization;

namespace Mivarel.Application.NavStore;

public sealed record HistManifestDocument(
    [property: JsonPropertyName("schema")] int Schema,
    [property: JsonPropertyName("active_version")] string ActiveVersion,
    [property: JsonPropertyName("updated_at")] long UpdatedAt,
    [property: JsonPropertyName("funds")] Dictionary<string, HistManifestFundEntry> Funds);
