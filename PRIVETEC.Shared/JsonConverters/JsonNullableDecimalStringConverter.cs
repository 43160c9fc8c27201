/*
 * Reads a nullable decimal from a JSON string and turns any value that cannot be parsed into null
 * instead of failing.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonNullableDecimalStringConverter : JsonConverter<decimal?>
{
    public override decimal? Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    )
    {
        try
        {
            // Convert.ChangeType parses with the current culture.
            return (decimal)Convert.ChangeType(reader.GetString(), typeof(decimal));
        }
        catch (Exception e)
        {
            // A numeric token makes GetString throw, and null, empty, malformed or too-large text
            // fails the conversion; all of these land here as null.
            return null;
        }
    }

    /// <summary>
    /// A null value writes an empty string, which Read turns back into null.
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer, decimal? value, JsonSerializerOptions options
    )
    => writer.WriteStringValue(value.ToString());
}
