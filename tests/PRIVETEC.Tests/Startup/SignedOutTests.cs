using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.Integrations;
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
        await using var ctx = ClientScreens.Context(new PortalApiFactory().Api());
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
