using System.Globalization;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json.Nodes;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Enums;
using Toolbelt.Blazor.Extensions.DependencyInjection;

namespace PRIVETEC.Tests.BusinessPortalClient;

/// <summary>
/// The client's own screens as Program joins them: its registrations (Startup.DependencyInjection)
/// and its Fluxor store over an HttpClient signed in to the in-process API stand-in, a user holding
/// the given roles, amounts in US dollars, and the popover, dialog and snackbar roots that the app's layout provides.
/// </summary>
internal sealed class ClientScreens : IAsyncDisposable
{
    public BunitContext Context { get; } = new();
    public IRenderedComponent<MudDialogProvider> Dialogs { get; }
    public IRenderedComponent<MudSnackbarProvider> Snackbars { get; }

    public ClientScreens(HttpClient http, params AuthRole[] roles)
    {
        // Amounts as the portal's users see them in the browser ($1,234.50).
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        Context.JSInterop.Mode = JSRuntimeMode.Loose;
        var services = Context.Services;
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton(http);
        services.AddHttpClientInterceptor();
        var program = typeof(PRIVETEC.BusinessPortal.Client.Program).Assembly;
        program.GetType("PRIVETEC.BusinessPortal.Client.Startup.DependencyInjection")!
            .GetMethod("Inject", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [services]);
        services.AddFluxor(o => o.ScanAssemblies(program, typeof(PRIVETEC.Shared.Client.Store.ISharedClientStoreMarker).Assembly));
        Context.AddAuthorization().SetAuthorized("ada").SetRoles(roles.Select(r => r.ToString()).ToArray());
        Context.Services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        // Sign-in (AuthenticationHandler) selects the user's business in the store.
        var business = Service<IBusinessService>().Get(null).GetAwaiter().GetResult().Data;
        Service<IDispatcher>().Dispatch(new SelectBusinessAction(business));
        Context.Render<MudPopoverProvider>();
        Dialogs = Context.Render<MudDialogProvider>();
        Snackbars = Context.Render<MudSnackbarProvider>();
    }

    /// <summary>
    /// Renders a screen under the signed-in user's AuthenticationState, which the app's layout
    /// cascades to the pages and cards.
    /// </summary>
    public IRenderedComponent<T> Render<T>(Action<ComponentParameterCollectionBuilder<T>>? parameters = null) where T : IComponent
    {
        var state = Service<AuthenticationStateProvider>().GetAuthenticationStateAsync().GetAwaiter().GetResult();
        return Context.Render<T>(p =>
        {
            p.AddCascadingValue(state);
            parameters?.Invoke(p);
        });
    }

    public T Service<T>() where T : notnull => Context.Services.GetRequiredService<T>();

    /// <summary>The signed-in user's business id, as Business/Get answers it.</summary>
    public static async Task<Guid> BusinessId(HttpClient http) =>
        Guid.Parse((await http.GetFromJsonAsync<JsonObject>("Business/Get"))!["data"]!["publicId"]!.ToString());

    /// <summary>Puts in records that another system would supply (POST /stand-in/records/{collection}).</summary>
    public static async Task PutRecords(HttpClient http, string collection, object records)
    {
        var response = await http.PostAsJsonAsync($"/stand-in/records/{collection}?businessPId={await BusinessId(http)}", records);
        response.EnsureSuccessStatusCode();
    }

    public ValueTask DisposeAsync() => Context.DisposeAsync();
}
