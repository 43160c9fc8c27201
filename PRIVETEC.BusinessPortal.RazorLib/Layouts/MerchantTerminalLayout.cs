/*
 * Layout for terminal-specific merchant pages. Like MerchantLayout, it loads merchants and
 * terminals into state when they are missing and auto-selects a single terminal, but its body
 * requires a selected terminal in every case. With merchant activated and no terminal selected,
 * including when no terminals exist, TerminalSelectPage shows; a business without merchant
 * activated gets ProductDeactivated.
 */
using Fluxor;
using PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;
using PRIVETEC.Shared.Client.Merchant.Merchants;
using PRIVETEC.Shared.Client.Store.Selectors;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.RazorLib.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public class MerchantTerminalLayout : LayoutBase
{
    [Inject] private IMerchantTerminalService MerchantTerminalService { get; set; }
    [Inject] private IMerchantService MerchantService { get; set; }
    [Inject] private IState<MerchantTerminalState> MerchantTerminalState { get; set; }
    [Inject] private IState<MerchantState> MerchantState { get; set; }
    [Inject] private TerminalSelector TerminalSelector { get; set; }


    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LayoutWrapper>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<LoadableComponent>(2);
            __builder2.AddComponentParameter(3, "LoadingData", LoadingData);
            __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) =>
            {
                // Comparing with true also sends a null selected business to ProductDeactivated.
                if (BusinessState.Value.SelectedBusiness?.MerchantActivated == true)
                {
                    // Unlike MerchantLayout, there is no exception for an empty terminal list:
                    // with 0 terminals nothing is selected during init, so the picker shows.
                    if (MerchantTerminalState.Value.SelectedMerchantTerminal != null)
                    {
                        __builder3.AddContent(5, Body);
                    }
                    else
                    {
                        __builder3.OpenComponent<TerminalSelectPage>(6);
                        // StateHasChanged as the callback re-renders this layout, so the check
                        // above sees the new selection.
                        __builder3.AddComponentParameter(7, "TerminalSelectedCallback", (Action)this.StateHasChanged);
                        __builder3.CloseComponent();
                    }
                }
                else
                {
                    __builder3.OpenComponent<ProductDeactivated>(8);
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        LoadingData = true;
        await base.OnInitializedAsync();

        // Each list is queried only while it is null, and the response data is written onto the
        // current state value.
        if (MerchantState.Value.Merchants == null)
        {
            var request = MerchantState.Value.QueryMerchantsRequest;
            var response = await MerchantService.Query(request);
            MerchantState.Value.Merchants = response.Data;
        }
                
        if (MerchantTerminalState.Value.MerchantTerminals == null)
        {
            var request = MerchantTerminalState.Value.QueryMerchantTerminalsRequest;
            var response = await MerchantTerminalService.Query(request);
            MerchantTerminalState.Value.MerchantTerminals = response.Data;
        }
        // A count of exactly 1 guarantees First() finds an element; a null list makes the
        // comparison false and skips selection.
        if (MerchantTerminalState.Value.MerchantTerminals?.Count == 1)
            TerminalSelector.Select(MerchantTerminalState.Value.MerchantTerminals.First());

        LoadingData = false;
    }
}
