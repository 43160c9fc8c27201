using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.HttpClients;

/// <summary>
/// Turns an API response into an HttpResult. The body is expected to be a serialized HttpResult
/// for both success and error statuses; the status code always comes from the response itself.
/// </summary>
public static class HttpResponseMessageExtensions
{
    /// <summary>
    /// camelCase names, case-insensitive reading, and concrete types for the interface-typed
    /// error and settings members.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = CreateOptions();

    private static JsonSerializerOptions CreateOptions()
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };
        options.Converters.Add(new JsonTypeConverter<IInputError, InputError>());
        options.Converters.Add(new JsonTypeConverter<IHttpError, HttpError>());
        options.Converters.Add(new JsonTypeConverter<IHoursWorkedSettings, WorkplaceSettingsDto>());
        return options;
    }

    public static async Task<HttpResult<T>> Read<T>(this HttpResponseMessage response)
    {
        try
        {
            var result = await response.Content.ReadFromJsonAsync<HttpResult<T>>(JsonSerializerOptions);
            result!.StatusCode = response.StatusCode;
            return result;
        }
        catch
        {
            // A body that is not an HttpResult (or no body) becomes a generic error that still
            // carries the status code.
            return new HttpResult<T>(new HttpError("Something went wrong"), response.StatusCode);
        }
    }

    public static async Task<HttpResult> Read(this HttpResponseMessage response)
    {
        try
        {
            var result = await response.Content.ReadFromJsonAsync<HttpResult>(JsonSerializerOptions);
            result!.StatusCode = response.StatusCode;
            return result;
        }
        catch
        {
            return new HttpResult(new HttpError("Something went wrong"), response.StatusCode);
        }
    }
}
