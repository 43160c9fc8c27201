/*
 * Lets a property declared as an interface or base type be read and written as one fixed concrete
 * type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.JsonConverters;

public class JsonTypeConverter<IType, TImplementation> : JsonConverter<IType>
    where TImplementation : IType
{
    /// <summary>
    /// The reader and options pass straight through to deserialize TImplementation.
    /// </summary>
    public override IType? Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options
    ) => JsonSerializer.Deserialize<TImplementation>(ref reader, options);

    public override void Write(
        Utf8JsonWriter writer, IType value, JsonSerializerOptions options
    ) => JsonSerializer.Serialize(writer, (TImplementation)value, options);
}
