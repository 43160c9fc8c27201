/*
 * Reads and writes a DateTime as a date-only JSON string, so any time of day is dropped on write
 * and read values fall at midnight.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonCheckDateConverter : JsonConverter<DateTime>
{
    /// <summary>
    /// A four-digit year, two-digit month and two-digit day joined by hyphens.
    /// </summary>
    private readonly string _format = "yyyy-MM-dd";

    public override DateTime Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    )
    {
        // Any other layout throws, including one that carries a time part.
        return DateTime.ParseExact(
            reader.GetString(), _format, System.Globalization.CultureInfo.InvariantCulture
        );
    }

    public override void Write(
        Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options
    )
    {
        writer.WriteStringValue(value.ToString(_format));
    }
}
