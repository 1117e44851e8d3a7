// Stand-in for the JSONObject asset: parses with System.Text.Json; a field is read with GetField and a
// string value with .str.
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;

    /// <summary>The value when it is a JSON string, otherwise its JSON text.</summary>
    public string str;

    public JSONObject(string json) : this(JsonSerializer.Deserialize<JsonElement>(json)) { }

    JSONObject(JsonElement element)
    {
        this.element = element;
        str = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
    }

    /// <summary>The named field of an object, or null when there is none.</summary>
    public JSONObject GetField(string name) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value) ? new JSONObject(value) : null;
}
