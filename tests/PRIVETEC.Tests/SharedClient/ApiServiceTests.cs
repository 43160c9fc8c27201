/*
 * Drives WorkersCompService and EmployeeTimecardService over an HttpClient whose handler returns
 * one canned response and records the request URI. Each test can then check both the route the
 * service built and how it read the body. Service pairs the stubbed client with its handler, and
 * the tests assert on the result's success flag, data, error and status code. The last test also
 * checks how dates are written into the query string when the current culture is not the invariant
 * one.
 */
using System.Globalization;
using System.Net;
using System.Text;
using System.Web;
using PRIVETEC.Shared.Client.Payroll.WorkersComp;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Xunit;

namespace PRIVETEC.Tests.SharedClient;

/// <summary>
/// Every client service of 006 reads the API's HttpResult wrapper through ApiService; these go
/// through WorkersCompService (the /workers-compensation page's call).
/// </summary>
public class ApiServiceTests
{
    /// <summary>
    /// Answers every request with the same status, body and media type from its constructor, and
    /// keeps only the most recent request's URI for the route assertions.
    /// </summary>
    private sealed class Handler(HttpStatusCode status, string body, string mediaType = "application/json") : HttpMessageHandler
    {
        public Uri? RequestUri { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            RequestUri = request.RequestUri;
            // Completes synchronously through Task.FromResult; no request reaches a network.
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, mediaType) });
        }
    }

    private static (WorkersCompService, Handler) Service(HttpStatusCode status, string body, string mediaType = "application/json")
    {
        var handler = new Handler(status, body, mediaType);
        // The trailing slash keeps "api/" in every URI resolved against this base, which the
        // full-route assertion expects.
        var client = new HttpClient(handler) { BaseAddress = new Uri("https://localhost:5001/api/") };
        return (new WorkersCompService(client), handler);
    }

    [Fact]
    public async Task Reads_the_data_of_a_successful_result_from_its_route()
    {
        var (service, handler) = Service(HttpStatusCode.OK, """{"data":{"url":"https://link.example/wc"}}""");

        var result = await service.GetIntegrationLink();

        Assert.Equal("https://localhost:5001/api/WorkersComp/GetIntegrationLink", handler.RequestUri!.ToString());
        Assert.True(result.Succeeded);
        Assert.Equal("https://link.example/wc", result.Data.Url);
        Assert.Equal(HttpStatusCode.OK, result.StatusCode);
    }

    [Fact]
    public async Task Reads_an_error_with_its_input_errors_and_the_real_status()
    {
        // The body claims statusCode 200 while the response is 400; the test expects the result to
        // take the response's real status, not the body's field.
        var (service, _) = Service(HttpStatusCode.BadRequest,
            """{"statusCode":200,"error":{"message":"Invalid","inputErrors":[{"field":"Email","message":"Email is required"}]}}""");

        var result = await service.GetIntegrationLink();

        Assert.False(result.Succeeded);
        Assert.Equal(HttpStatusCode.BadRequest, result.StatusCode);
        Assert.Equal("Email", Assert.Single(result.Error.InputErrors).Field);
    }

    [Fact]
    public async Task Turns_a_body_that_is_no_result_into_a_generic_error()
    {
        // A non-JSON body served as text/html cannot be read as a result, so the service is
        // expected to fall back to its generic message while still reporting 502.
        var (service, _) = Service(HttpStatusCode.BadGateway, "<html>Bad gateway</html>", "text/html");

        var result = await service.GetIntegrationLink();

        Assert.False(result.Succeeded);
        Assert.Equal("Something went wrong", result.Error.Message);
        Assert.Equal(HttpStatusCode.BadGateway, result.StatusCode);
    }

    // EmployeeTimecardService.GetAll writes its dates as the server reads them, whatever the browser's culture.
    [Fact]
    public async Task Timecard_dates_are_sent_in_the_invariant_culture_and_escaped()
    {
        var handler = new Handler(HttpStatusCode.OK, """{"data":[]}""");
        var service = new EmployeeTimecardService(new HttpClient(handler) { BaseAddress = new Uri("https://localhost:5001/api/") });
        var start = new DateTimeOffset(2026, 3, 1, 0, 0, 0, TimeSpan.FromHours(-5));
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes dates day first with dots, so a date formatted with the current culture
        // would not read back under the invariant parse below.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            await service.GetAll(new GetAllEmployeeTimecardsRequest { PeriodStart = start, PeriodEnd = start.AddDays(13) });
        }
        finally
        {
            // Restoring the culture in finally keeps a failed call from leaving de-DE on the
            // thread for later tests.
            CultureInfo.CurrentCulture = culture;
        }

        // ParseQueryString URL-decodes each value, so the parses below read the dates as the
        // server would after decoding.
        var query = HttpUtility.ParseQueryString(handler.RequestUri!.Query);
        // DateTimeOffset equality compares instants, so the -5 hour start matches as long as the
        // sent text names the same moment.
        Assert.Equal(start, DateTimeOffset.Parse(query["startDate"]!, CultureInfo.InvariantCulture));
        Assert.Equal(start.AddDays(13), DateTimeOffset.Parse(query["endDate"]!, CultureInfo.InvariantCulture));
    }
}
