using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Mivarel.Application.Ui
{
    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, WriteIndented = true)]
    [JsonSerializable(typeof(UiAppearanceSettings))]
    [JsonSerializable(typeof(Dictionary<string, double>))]
    public partial class UiAppearanceJsonContext : JsonSerializerContext
    {
    }
}
