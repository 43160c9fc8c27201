using System.Reflection;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Tests.Api;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;

namespace PRIVETEC.Tests.Startup;

public class SignedOutTests
{
    /// <summary>
    /// The app as Program joins it, signed out: a portal page of another part (the merchant's
    /// customers) and a route no page has both lead to /login, and the login page is shown there.
    /// </summary>
    [Fact]
    public async Task Signed_out_any_route_leads_to_login()
    {
        await using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var services = ctx.Services;
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton(new PortalApiFactory().Api());
        services.AddHttpClientInterceptor();
        var program = typeof(PRIVETEC.BusinessPortal.Client.Program).Assembly;
        program.GetType("PRIVETEC.BusinessPortal.Client.Startup.DependencyInjection")!
            .GetMethod("Inject", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [services]);
        services.AddFluxor(o => o.ScanAssemblies(program, typeof(PRIVETEC.Shared.Client.Store.ISharedClientStoreMarker).Assembly));
        ctx.AddAuthorization();
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();

        foreach (var route in new[] { "/merchant/customers", "/no-such-page" })
        {
            navigation.NavigateTo(route);
            var app = ctx.Render<PRIVETEC.BusinessPortal.Client.App>();
            app.WaitForAssertion(() => Assert.Equal("http://localhost/login", navigation.Uri));
            app.WaitForAssertion(() => Assert.Contains("Forgot Password?", app.Markup));
        }
    }
}
