/*
 * Reads and writes a bool as a JSON string rather than a literal true/false token.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonBooleanStringConverter : JsonConverter<bool>
{
    /// <summary>
    /// bool.Parse ignores case, so "true" and "True" both read; a number token or JSON null throws.
    /// </summary>
    public override bool Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    ) => bool.Parse(reader.GetString());

    /// <summary>
    /// Writes "True" or "False", and Read accepts both.
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer, bool value, JsonSerializerOptions options
    ) => writer.WriteStringValue(value.ToString());
}
