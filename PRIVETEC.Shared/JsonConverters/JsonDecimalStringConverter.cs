/*
 * Reads and writes a decimal as a JSON string, parsing text through the shared ToDecimal
 * extension.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonDecimalStringConverter : JsonConverter<decimal>
{
    public override decimal Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    ) => reader.GetString()!.ToDecimal();

    /// <summary>
    /// Writes the decimal's default string form.
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer, decimal value, JsonSerializerOptions options
    ) => writer.WriteStringValue(value.ToString());
}
