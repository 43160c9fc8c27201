using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using PortalApi;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// The API stand-in run in-process; its clients are the project's own services over an HttpClient
/// whose base address is the API's /api/ path, as in the client's Program.cs.
/// </summary>
public class PortalApiFactory : WebApplicationFactory<Program>
{
    private readonly int _accessTokenSeconds;

    public PortalApiFactory(int accessTokenSeconds = 15 * 60) => _accessTokenSeconds = accessTokenSeconds;

    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder)
    {
        builder.UseSetting("Tokens:AccessTokenSeconds", _accessTokenSeconds.ToString());
        builder.UseSetting("ClientUrl", "http://localhost:5000");
    }

    public HttpClient Api() => CreateDefaultClient(new Uri("http://localhost/api/"));

    /// <summary>
    /// A client signed in as a newly registered owner, for tests of other screens than sign-in (the
    /// registration body is the JSON the client's RegistrationRequest sends).
    /// </summary>
    public async Task<HttpClient> SignedIn(string email)
    {
        var http = Api();
        var response = await http.PostAsJsonAsync("Registration/Register", new
        {
            user = new { firstName = "Ada", lastName = "Lovelace", email, phone = "555-123-4567", password = "Secret#123", confirmPassword = "Secret#123", termsAccepted = true },
            business = new { legalName = "Analytical Engines LLC", email, phone = "555-123-4567", address = new { street1 = "1 Main St", city = "Austin", zipcode = "78701", state = "TX" } },
        });
        var body = await response.Content.ReadFromJsonAsync<JsonObject>();
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", body!["data"]!["accessToken"]!.ToString());
        return http;
    }

    /// <summary>The query of the last link mailed to the address (tokenId, token, email).</summary>
    public Dictionary<string, string> LastLink(string email)
    {
        var link = new Uri(Services.GetRequiredService<Outbox>().For(email).Last().Link);
        return link.Query.TrimStart('?').Split('&')
            .Select(pair => pair.Split('=', 2))
            .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1]));
    }
}
