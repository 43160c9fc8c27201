using System.Linq.Expressions;
using PRIVETEC.BusinessPortal.Client.Helpers;
using PRIVETEC.BusinessPortal.Client.Models.StoreModels;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;


namespace PRIVETEC.BusinessPortal.Client.State;

/// <summary>
///     Component to make use fo the state
/// </summary>
public class SessionStateComponent : FluxorComponent
{
    #region INJECTIONS

    /// <summary>
    ///     Injection for Session State
    /// </summary>
    // ------------------------------------------
    [Inject]
    public IState<SessionState> SessionState { get; set; }
    
    /// <summary>
    /// Resolved per component because the manager is transient; each component gets its own
    /// instance over the shared dispatcher.
    /// </summary>
    [Inject] public SessionManager SessionManager { get; set; }
    
    [Inject] public IGarridexQueryHandler GarridexQuery { get; set; }

    #endregion

    /// <summary>
    ///     Parameter for Session State Model
    /// </summary>
    // ------------------------------------------
    public SessionStateModel StateModel { get; set; }

    /// <summary>
    ///     Override Initialized to set State Model
    /// </summary>
    // ------------------------------------------
    protected override void OnInitialized()
    {
        // Initialize Variable
        StateModel = SessionState.Value.StateModel;
        // FluxorComponent subscribes to injected state in its base initialization, so the base
        // call must stay.
        base.OnInitialized();
    }

    /// <summary>
    ///     Override OnInitializedASync to set set State Model
    /// </summary>
    // ------------------------------------------
    protected override async Task OnInitializedAsync()
    {
        // Initialize Variable
        StateModel = SessionState.Value.StateModel;
        // The model is read again here because the state may have changed between synchronous and
        // asynchronous initialization.
        await base.OnInitializedAsync();
    }

    /// <summary>
    ///     Method Refreshes State Model
    /// </summary>
    // ------------------------------------------
    protected void RefreshStateModel()
    {
        // Refresh State Model;
        StateModel = SessionState.Value.StateModel;
    }
    
}
