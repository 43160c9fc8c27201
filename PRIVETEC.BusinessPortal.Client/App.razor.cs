/*
 * Builds the client's root UI in code. It renders a Fluxor store initializer, the MudBlazor theme,
 * dialog, snackbar and popover providers, and a router that looks for pages in this app's assembly
 * and the portal Razor library. Routes that match render through an authorization-aware view.
 * Routes that don't match show a 404 page inside the main layout to signed-in users and send
 * everyone else to login. On initialization the component calls RegisterEvent on the HTTP
 * interceptor service, and on disposal it calls DisposeEvent, so the two calls are paired over the
 * component's lifetime.
 */
using PRIVETEC.Shared.Client.Middleware;
using Fluxor.Blazor.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using MudBlazor;
using System.Reflection;

namespace PRIVETEC.BusinessPortal.Client;

public class App : ComponentBase, IDisposable
{
    /// <summary>
    /// Extra assemblies the router searches for routable components, located through a marker type
    /// of the portal Razor library. The field is static, so the same array instance reaches the
    /// Router on every render.
    /// </summary>
    private static readonly IEnumerable<Assembly> AdditionalAssemblies = new[]
    {
        typeof(PRIVETEC.BusinessPortal.RazorLib.IBusinessPortalRazorLibMarker).Assembly
    };

    [Inject] public IHttpInterceptorService HttpInterceptorService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The store initializer comes ahead of everything else in the tree. The sequence numbers 0
        // to 10 are fixed literals so Blazor's diffing can match frames between renders.
        builder.OpenComponent<StoreInitializer>(0);
        builder.CloseComponent();

        builder.OpenComponent<MudThemeProvider>(1);
        builder.AddComponentParameter(2, "Theme", PRIVETEC.Shared.RazorLib.CustomThemes.LightTheme);
        builder.CloseComponent();

        builder.OpenComponent<MudDialogProvider>(3);
        builder.CloseComponent();

        builder.OpenComponent<MudSnackbarProvider>(4);
        builder.CloseComponent();

        builder.OpenComponent<Router>(5);
        builder.AddComponentParameter(6, "AppAssembly", typeof(Program).Assembly);
        builder.AddComponentParameter(7, "AdditionalAssemblies", AdditionalAssemblies);
        // The casts pick the delegate shapes the Router parameters expect: Found receives
        // RouteData, while NotFound takes no argument.
        builder.AddComponentParameter(8, "Found", (RenderFragment<RouteData>)RenderFound);
        builder.AddComponentParameter(9, "NotFound", (RenderFragment)RenderNotFound);
        builder.CloseComponent();

        // MudBlazor 7 draws every popover (menus, selects, pickers) through this provider.
        builder.OpenComponent<MudPopoverProvider>(10);
        builder.CloseComponent();
    }

    private static RenderFragment RenderFound(RouteData routeData) => builder =>
    {
        builder.OpenComponent<AuthorizeRouteView>(0);
        builder.AddComponentParameter(1, "RouteData", routeData);
        // Shown while the authentication state is still being resolved, before the page or the
        // login redirect is chosen.
        builder.AddComponentParameter(2, "Authorizing", (RenderFragment)(authorizing =>
            authorizing.AddMarkupContent(0, "<div class=\"app-loader\"><p><i class=\"fas fa-spin fa-spinner\"></i> Authorizing User...</p></div>")));
        builder.AddComponentParameter(3, "NotAuthorized", (RenderFragment<AuthenticationState>)RenderRedirectToLogin);
        builder.CloseComponent();
    };

    /// <summary>
    /// Unknown URLs are themselves gated by authentication, so an anonymous visitor to a missing
    /// page is sent to login rather than shown the 404.
    /// </summary>
    private static void RenderNotFound(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizeView>(0);
        builder.AddComponentParameter(1, "Authorized", (RenderFragment<AuthenticationState>)RenderNotFoundPage);
        builder.AddComponentParameter(2, "NotAuthorized", (RenderFragment<AuthenticationState>)RenderRedirectToLogin);
        builder.CloseComponent();
    }

    private static RenderFragment RenderNotFoundPage(AuthenticationState context) => builder =>
    {
        builder.OpenComponent<LayoutView>(0);
        builder.AddComponentParameter(1, "Layout", typeof(PRIVETEC.BusinessPortal.RazorLib.Layouts.MainLayout));
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<PRIVETEC.Shared.RazorLib.Shared.Navigation.NotFound404>(0);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    };

    private static RenderFragment RenderRedirectToLogin(AuthenticationState context) => builder =>
    {
        builder.OpenComponent<PRIVETEC.BusinessPortal.Client.Shared.Auth.RedirectToLogin>(0);
        builder.CloseComponent();
    };

    protected override async Task OnInitializedAsync()
    {
        HttpInterceptorService.RegisterEvent();
        await base.OnInitializedAsync();
    }
    void IDisposable.Dispose()
    {
        HttpInterceptorService.DisposeEvent();
    }
}
