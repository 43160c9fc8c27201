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

    /// <summary>The query of the last link mailed to the address (tokenId, token, email).</summary>
    public Dictionary<string, string> LastLink(string email)
    {
        var link = new Uri(Services.GetRequiredService<Outbox>().For(email).Last().Link);
        return link.Query.TrimStart('?').Split('&')
            .Select(pair => pair.Split('=', 2))
            .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1]));
    }
}
