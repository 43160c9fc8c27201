/*
 * Provides the shared HTTP plumbing that every client service inherits. Each helper builds the
 * request URI, sends the call through the injected HttpClient, and hands the response to
 * ExtractHttpResult. ExtractHttpResult reads the body as an HttpResult envelope and stamps it with
 * the real status code. If the body cannot be read, the caller still gets an HttpResult carrying a
 * generic error and that status code instead of an exception. Only the reading step is guarded, so
 * failures while sending the request propagate to the caller.
 */
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Check;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Models;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Client.Services
{
    public class ApiService
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Built once per instance in the constructor and then passed to every ReadFromJsonAsync
        /// call, so all responses are parsed with the same settings.
        /// </summary>
        private JsonSerializerOptions JsonSerializerOptions { get; }

        protected ApiService(HttpClient httpClient)
        {
            _httpClient = httpClient;
            // The web defaults give camel-case names and case-insensitive property matching when
            // response bodies are read.
            JsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };
            // Because these converters sit on the shared options, they apply to every response
            // read by this class.
            JsonSerializerOptions.Converters.Add(new JsonTypeConverter<IInputError, InputError>());
            JsonSerializerOptions.Converters.Add(new JsonTypeConverter<IHttpError, HttpError>());
            JsonSerializerOptions.Converters.Add(new JsonTypeConverter<IHoursWorkedSettings, WorkplaceSettingsDto>());
        }

        protected async Task<HttpResult> PostAsync<TRequest>(string endpoint, TRequest data)
        {
            // Awaiting ExtractHttpResult inside the using block ensures the body is fully read
            // before the response is disposed.
            using var response = await _httpClient.PostAsJsonAsync(endpoint, data);
            return await ExtractHttpResult(response);
        }

        protected async Task<HttpResult<TResponse>> PostAsync<TRequest, TResponse>(string endpoint, TRequest data)
        {
            using var response = await _httpClient.PostAsJsonAsync(endpoint, data);
            return await ExtractHttpResult<TResponse>(response);
        }

        protected async Task<HttpResult<TResponse>> PatchNoBodyAsync<TResponse>(string endpoint)
        {
            // The request is not bodiless: PatchAsJsonAsync serializes the empty anonymous object
            // and sends "{}".
            using var response = await _httpClient.PatchAsJsonAsync(endpoint, new { });
            return await ExtractHttpResult<TResponse>(response);
        }

        protected async Task<HttpResult> PatchAsync<TRequest>(string endpoint, TRequest data)
        {
            using var response = await _httpClient.PatchAsJsonAsync(endpoint, data);
            return await ExtractHttpResult(response);
        }

        protected async Task<HttpResult<TResponse>> PatchAsync<TRequest, TResponse>(string endpoint, TRequest data)
        {
            using var response = await _httpClient.PatchAsJsonAsync(endpoint, data);
            return await ExtractHttpResult<TResponse>(response);
        }

        protected async Task<HttpResult> GetAsync(string endpoint, string? parameters = null)
        {
            var requestUri = GetRequestUri(endpoint, parameters);
            using var response = await _httpClient.GetAsync(requestUri);
            return await ExtractHttpResult(response);
        }

        protected async Task<HttpResult<T>> GetAsync<T>(string endpoint, string? parameters = null)
        {
            var requestUri = GetRequestUri(endpoint, parameters);
            using var response = await _httpClient.GetAsync(requestUri);
            return await ExtractHttpResult<T>(response);
        }

        protected async Task<HttpResult> DeleteAsync(string endpoint, string? parameters = null)
        {
            var requestUri = GetRequestUri(endpoint, parameters);
            using var response = await _httpClient.DeleteAsync(requestUri);
            return await ExtractHttpResult(response);
        }

        /// <summary>
        /// For ("Tracking/LendingProcessInitiated", "action=X") this returns
        /// "Tracking/LendingProcessInitiated?action=X". A null or blank parameters value leaves the
        /// endpoint unchanged. The parameters string is appended exactly as given.
        /// </summary>
        private string GetRequestUri(string endpoint, string? parameters)
        {
            return string.IsNullOrWhiteSpace(parameters)
                ? endpoint
                : $"{endpoint}?{parameters}";
        }

        /// <summary>
        /// The body must be an HttpResult&lt;T&gt; envelope, not a bare T, and its status code is
        /// overwritten with the HTTP status. A literal JSON null makes the result! dereference
        /// throw, and the catch handles it. For example, a 502 reply with an HTML body yields an
        /// HttpResult carrying HttpError("Something went wrong") and status 502.
        /// </summary>
        private async Task<HttpResult<T>> ExtractHttpResult<T>(HttpResponseMessage response)
        {
            try
            {
                var result = await response.Content.ReadFromJsonAsync<HttpResult<T>>(JsonSerializerOptions);
                result!.StatusCode = response.StatusCode;
                return result;
            }
            catch
            {
                return new HttpResult<T>(new HttpError("Something went wrong"), response.StatusCode);
            }
        }

        /// <summary>
        /// This is the payload-free counterpart, used by the helpers that expect only status and
        /// errors. It applies the same envelope reading, status stamping and catch-all fallback.
        /// </summary>
        private async Task<HttpResult> ExtractHttpResult(HttpResponseMessage response)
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
}
