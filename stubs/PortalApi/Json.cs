// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Models;

namespace PortalApi;

/// <summary>
/// The same settings the client's ApiService reads and writes with: web defaults (camelCase names,
/// case-insensitive reading, enums as numbers), nulls left out, and the interface-typed error members
/// mapped onto their classes.
/// </summary>
public static class Json
{
    public static void Configure(JsonSerializerOptions options)
    {
        options.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
        options.PropertyNameCaseInsensitive = true;
        options.NumberHandling = JsonNumberHandling.AllowReadingFromString;
        options.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
        options.Converters.Add(new JsonTypeConverter<IInputError, InputError>());
        options.Converters.Add(new JsonTypeConverter<IHttpError, HttpError>());
    }

    public static readonly JsonSerializerOptions Options = Create();

    static JsonSerializerOptions Create()
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        Configure(options);
        return options;
    }
}
