using System.Reflection;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using System.Text.Json;
using Toolbelt.Blazor.Extensions.DependencyInjection;

namespace PRIVETEC.Tests.Integrations;

/// <summary>
/// A signed-in user's screens with the services the client's Program registers (its own
/// DependencyInjection), over an HttpClient to the in-process API stand-in; browser calls go to
/// bunit's JS runtime, which records them. The session holds the user's access token, as after
/// signing in, so the portal's own authentication state provider reads the user and roles from it;
/// an HttpClient without a token gives a signed-out session.
/// </summary>
internal static class ClientScreens
{
    public static BunitContext Context(HttpClient http)
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.JSInterop.Setup<string?>("sessionStorage.getItem", "accessToken").SetResult(JsonSerializer.Serialize(http.DefaultRequestHeaders.Authorization?.Parameter));

        var services = ctx.Services;
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton(http);
        services.AddHttpClientInterceptor();
        var program = typeof(PRIVETEC.BusinessPortal.Client.Program);
        program.Assembly.GetType("PRIVETEC.BusinessPortal.Client.Startup.DependencyInjection")!
            .GetMethod("Inject", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [services]);
        // The portal's own authorization (AddAuthorizationCore) in place of bunit's placeholder.
        services.AddTransient<IAuthorizationService, DefaultAuthorizationService>();
        services.AddFluxor(o => o.ScanAssemblies(program.Assembly, typeof(PRIVETEC.Shared.Client.Store.ISharedClientStoreMarker).Assembly));
        ctx.Services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        ctx.Render<MudPopoverProvider>();
        return ctx;
    }
}
