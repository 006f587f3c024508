/*
 * Maps one snake_case JSON object onto an immutable record through System.Text.Json property-name
 * attributes.
 */
using System.Text.Json.Serialization;

namespace Mivarel.Application.NavStore;

/// <summary>
/// LocalSha256 defaults to null, so the local_sha256 key may be absent.
/// </summary>
public sealed record HistManifestFundEntry(
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("min_date")] string MinDate,
    [property: JsonPropertyName("max_date")] string MaxDate,
    [property: JsonPropertyName("source")] string Source,
    [property: JsonPropertyName("local_sha256")] string? LocalSha256 = null);
