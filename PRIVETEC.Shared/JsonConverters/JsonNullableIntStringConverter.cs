/*
 * Parses a nullable int from a JSON string and returns null whenever the text is missing or cannot
 * be converted.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonNullableIntStringConverter : JsonConverter<int?>
{
    public override int? Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    )
    {
        try
        {
            // Only whole-number text fits: "12" gives 12, while "12.5" or text outside the int
            // range throws.
            return (int)Convert.ChangeType(reader.GetString(), typeof(int));
        }
        catch (Exception e)
        {
            // That throw is caught, so those inputs give null.
            return null;
        }
    }

    /// <summary>
    /// Null writes "", which Read reads back as null.
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer, int? value, JsonSerializerOptions options
    )
    => writer.WriteStringValue(value.ToString());
}
