/*
 * Shared startup for portal layouts. On first initialization it does nothing for anonymous users;
 * otherwise it refreshes the token when needed, loads the selected business and logged-in user
 * into Fluxor state if they are absent, and connects Upscope with that user. Derived layouts set
 * LoadingData around awaiting this method and then load their own product data, so the business
 * state is filled before they read it.
 */
using Microsoft.AspNetCore.Components;
using Fluxor;
using Microsoft.AspNetCore.Components.Authorization;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Selectors;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using PRIVETEC.Shared.RazorLib.JsInterop;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;

public class LayoutBase : LayoutComponentBase
{
    [Inject] public BusinessSelector BusinessSelector { get; set; }
    [Inject] public AuthenticationStateProvider AuthenticationStateProvider { get; set; }
    [Inject] public AuthenticationHandler AuthenticationHandler { get; set; }
    [Inject] public UpscopeInterop UpscopeInterop { get; set; }
    [Inject] public BusinessQueries BusinessQueries { get; set; }
    [Inject] public LoggedInUserQueries LoggedInUserQueries { get; set; }
    [Inject] public IState<LoggedInUserState> LoggedInUserState { get; set; }
    [Inject] public IState<BusinessState> BusinessState { get; set; }

    [CascadingParameter] private Task<AuthenticationState> AuthenticationStateTask { get; set; }

    /// <summary>
    /// Derived layouts use this to switch LoadableComponent between the loader and the body; this
    /// base never sets it.
    /// </summary>
    protected bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthenticationStateTask;

        if (authState.User.Identity?.IsAuthenticated != true)
            return;
        
        // The cast requires the registered provider to be CustomAuthenticationStateProvider, or it
        // throws InvalidCastException; only the tuple's Item1 decides whether Refresh runs.
        var tokenRequireRefresh = await ((CustomAuthenticationStateProvider)AuthenticationStateProvider).DoesTokenRequireRefresh();
        if (tokenRequireRefresh.Item1)
            await AuthenticationHandler.Refresh();

        // Business and user are fetched only when state lacks them, so a layout initialized after
        // state is filled makes no query.
        if (BusinessState.Value.SelectedBusiness == null)
        {
            var businessModelHttpResult = await BusinessQueries.Get(null);
            BusinessSelector.Select(businessModelHttpResult.Data);
        }

        if (LoggedInUserState.Value.LoggedInUser == null)
            await LoggedInUserQueries.Get();

        await StartUpscope();

        await base.OnInitializedAsync();
    }

    private async Task StartUpscope()
    {
        // Checked again so a user still null after the load in OnInitializedAsync gets one more
        // query; Connect runs only with a non-null user.
        if (LoggedInUserState.Value.LoggedInUser == null)
            await LoggedInUserQueries.Get();

        if (LoggedInUserState.Value.LoggedInUser != null)
            await UpscopeInterop.Connect(LoggedInUserState.Value.LoggedInUser);
    }
}
