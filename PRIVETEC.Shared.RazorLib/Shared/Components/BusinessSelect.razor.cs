/*
 * Shows an autocomplete search box for picking one business from the list held in the Fluxor
 * BusinessState. On first render, if that list is still null, LoadData asks BusinessQueries to
 * fetch it. While loading, the input is disabled and a progress bar is shown; the refresh icon
 * calls the same method. Typing filters the list through BusinessSearch. A pick or a clear goes
 * through SelectBusiness, which hands the choice to the injected TSelector and then awaits the
 * optional callback. The displayed value is read back from BusinessState.SelectedBusiness rather
 * than kept in a local field.
 */
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Selectors;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Utilities.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using MudBlazor.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

/// <summary>
/// TSelector lets a host choose which BusinessSelector subtype receives the selection; it is
/// resolved through [Inject], so that type must be registered in dependency injection.
/// </summary>
public class BusinessSelect<TSelector> : FluxorComponent where TSelector : BusinessSelector
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudAutocomplete<global::PRIVETEC.Shared.Models.General.BusinessModel>>(0);
        __builder.AddComponentParameter(1, "Class", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Css));
        // Value comes from Business, i.e. the store's SelectedBusiness, so what the box shows is
        // whatever the state holds, not the last item the user clicked.
        __builder.AddComponentParameter(2, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::PRIVETEC.Shared.Models.General.BusinessModel>(this.Business));
        // A new value is not stored here; it is routed through SelectBusiness, which may ignore it
        // when its PublicId matches the current selection.
        __builder.AddComponentParameter(3, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::PRIVETEC.Shared.Models.General.BusinessModel>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::PRIVETEC.Shared.Models.General.BusinessModel>((object)this, new global::System.Func<global::PRIVETEC.Shared.Models.General.BusinessModel, global::System.Threading.Tasks.Task>(async (global::PRIVETEC.Shared.Models.General.BusinessModel b) => await this.SelectBusiness(b)))));
        // The cancellation token is dropped; with Immediate set, each keystroke filters the
        // already-loaded list instead of running a query.
        __builder.AddComponentParameter(4, "SearchFunc", new Func<string, CancellationToken, global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::PRIVETEC.Shared.Models.General.BusinessModel>>>((value, token) => this.SearchBusiness(value)));
        // The legal name is the text placed in the input; the DBA name appears only in the
        // dropdown item template below.
        __builder.AddComponentParameter(5, "ToStringFunc", new global::System.Func<global::PRIVETEC.Shared.Models.General.BusinessModel, string>((global::PRIVETEC.Shared.Models.General.BusinessModel s) => s.LegalName));
        // At most 25 matches are offered, e.g. a search matching 40 businesses lists 25 of them.
        __builder.AddComponentParameter(6, "MaxItems", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(new int?(25)));
        __builder.AddComponentParameter(7, "Required", true);
        __builder.AddComponentParameter(8, "Immediate", true);
        // A null Margin parameter falls back to Dense.
        __builder.AddComponentParameter(9, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Margin>(this.Margin.GetValueOrDefault(global::MudBlazor.Margin.Dense)));
        __builder.AddComponentParameter(10, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Outlined));
        __builder.AddComponentParameter(11, "SelectValueOnTab", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(12, "Placeholder", "Search by legal name or DBA");
        // Tied to LoadingData, so the input is disabled for exactly as long as the progress bar
        // below is drawn.
        __builder.AddComponentParameter(13, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.LoadingData));
        // The refresh icon reloads even when a list is already present, unlike OnInitializedAsync,
        // which loads only when the list is null.
        __builder.AddComponentParameter(14, "OnAdornmentClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new global::System.Func<Task>(this.LoadData))));
        __builder.AddComponentParameter(15, "AdornmentIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(global::MudBlazor.Icons.Material.Filled.Refresh));
        __builder.AddComponentParameter(16, "Adornment", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Adornment>(global::MudBlazor.Adornment.End));
        __builder.AddComponentParameter(17, "Clearable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        // Clearing passes null to SelectBusiness; if nothing was selected, both PublicIds compare
        // as null and the call returns early.
        __builder.AddComponentParameter(18, "OnClearButtonClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new global::System.Func<Task>((() => this.SelectBusiness((global::PRIVETEC.Shared.Models.General.BusinessModel) null))))));
        __builder.AddComponentParameter(19, "AutoFocus", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.AutoFocus));
        __builder.AddAttribute(20, "ItemTemplate", (object)(global::Microsoft.AspNetCore.Components.RenderFragment<global::PRIVETEC.Shared.Models.General.BusinessModel>)(context => (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudText>(21);
            __builder2.AddComponentParameter(22, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body1));
            __builder2.AddAttribute(23, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => __builder3.AddContent(24, context.LegalName)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(25, "\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudText>(26);
            __builder2.AddComponentParameter(27, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body2));
            __builder2.AddAttribute(28, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => __builder3.AddContent(29, context.DBAName)));
            __builder2.CloseComponent();
        })));
        __builder.CloseComponent();
        if (LoadingData)
        {
            __builder.OpenComponent<global::MudBlazor.MudProgressLinear>(30);
            __builder.AddComponentParameter(31, "Indeterminate", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(32, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Primary));
            __builder.CloseComponent();
        }
        // These rules recolour text and icons only under app-bar-input, which Css adds only when
        // LightText is true.
        __builder.AddMarkupContent(33, "<style>\n    .app-bar-input .mud-select-input,\n    .app-bar-input .mud-icon-root {\n        color: rgba(255,255,255, 0.70) !important;\n    }\n</style>");
    }

    [Inject] private IState<BusinessState> BusinessState { get; set; }

    [Inject] private IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Receives every changed selection; the comparison that filters out repeats happens in
    /// SelectBusiness, not in the selector.
    /// </summary>
    [Inject] private TSelector BusinessSelector { get; set; }

    [Inject] private BusinessQueries BusinessQueries { get; set; }

    [Parameter] public bool LightText { get; set; }

    [Parameter] public bool AutoFocus { get; set; }

    [Parameter] public Margin? Margin { get; set; }

    /// <summary>
    /// Awaited after a changed selection is handed to the selector; it is not called when the pick
    /// matches the current PublicId.
    /// </summary>
    [Parameter] public Func<Task> BusinessSelectedCallback { get; set; }

    public bool LoadingData { get; set; }

    /// <summary>
    /// The selection lives in the store, so other components that change SelectedBusiness also
    /// change what this box shows.
    /// </summary>
    public BusinessModel Business => BusinessState.Value.SelectedBusiness;

    /// <summary>
    /// Adds the app-bar-input class only when LightText is true; otherwise no class is added.
    /// </summary>
    public string Css => new CssBuilder().AddClass("app-bar-input", LightText).Build();

    protected override async Task OnInitializedAsync()
    {
        // Only null triggers a load; an empty list counts as loaded and is not refetched here.
        if (BusinessState.Value.Businesses == null)
        {
            await LoadData();
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Blazor re-renders when an awaited lifecycle method or event handler first yields and again
    /// when it finishes, which is what shows and then hides the progress bar around the query.
    /// </summary>
    public async Task LoadData()
    {
        LoadingData = true;

        await BusinessQueries.GetAll(null, false, true);

        LoadingData = false;
    }

    /// <summary>
    /// Equality is by PublicId, not by reference. Example: current selection has id 5 and another
    /// instance with id 5 is picked, so the method returns without calling the selector or the
    /// callback.
    /// </summary>
    private async Task SelectBusiness(BusinessModel business)
    {
        if (business?.PublicId == BusinessState.Value.SelectedBusiness?.PublicId)
        {
            return;
        }

        BusinessSelector.Select(business);

        // Runs only after Select, so the callback sees the selection already handed over.
        if (BusinessSelectedCallback != null)
        {
            await BusinessSelectedCallback.Invoke();
        }
    }

    /// <summary>
    /// Passes the store's list as it stands to BusinessSearch.Search, which can include null before
    /// the first load completes.
    /// </summary>
    public async Task<IEnumerable<BusinessModel>> SearchBusiness(string searchString)
    {
        return BusinessSearch.Search(BusinessState.Value.Businesses, searchString);
    }
} 
