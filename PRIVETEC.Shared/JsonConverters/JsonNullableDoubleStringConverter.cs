/*
 * Same pattern as the decimal converter, for double: it parses a JSON string and maps every
 * failure to null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonNullableDoubleStringConverter : JsonConverter<double?>
{
    public override double? Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    )
    {
        try
        {
            // For example, "3.5" parses here, but a bare 3.5 number token throws inside GetString.
            return (double)Convert.ChangeType(reader.GetString(), typeof(double));
        }
        catch (Exception e)
        {
            // Malformed, empty or null text also returns null.
            return null;
        }
    }

    public override void Write(
        Utf8JsonWriter writer, double? value, JsonSerializerOptions options
    )
    {
        // Null writes "", which round-trips back to null through Read.
        writer.WriteStringValue(value.ToString());
    }
}
