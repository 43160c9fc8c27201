/*
 * Builds the home page's list of action items for the selected business and renders it as a panel.
 * On initialization LoadData clears the list and runs the general, payroll and merchant loaders in
 * that order. The general and payroll loaders may first fetch data that is missing, and each
 * loader then calls its matching Build method to append items. The render reads LoadingData and
 * ActionItems to show a spinner, the item rows or a message that there are none.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.BusinessPortal.Client.Models;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Partner;
using PRIVETEC.Shared.Plaid.DTOs;
using static PRIVETEC.BusinessPortal.Client.ActionItems.BillingActionItems;
using static PRIVETEC.BusinessPortal.Client.ActionItems.PayrollActionItems;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.General;

public class ActionItemsDisplay : SessionStateComponent
{
    // Injected Services
    [Inject]
    public CompanyQueries CompanyQueries { get; set; }

    [Inject]
    public BusinessQueries BusinessQueries { get; set; }

    [Inject]
    public IState<CompanyState> CompanyState { get; set; }

    [Inject]
    public IState<BusinessState> BusinessState { get; set; }

    // Passed Parameters
    [CascadingParameter]
    public AuthenticationState AuthState { get; set; }


    // State
    public bool LoadingData { get; set; }
    public bool LoadOverlay { get; set; }
    /// <summary>
    /// This stays null until LoadData first runs, and the render treats null like an empty list
    /// through ?.Any().
    /// </summary>
    public List<ActionItem> ActionItems { get; set; }


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        await LoadData();
    }

    public async Task LoadData()
    {
        // A fresh list on every run stops a repeated LoadData from duplicating items.
        ActionItems = new();
        LoadingData = true;

        // Order matters here, because the general step requests the business when none is
        // selected, and the payroll and merchant steps then read SelectedBusiness to decide
        // whether to run.
        await LoadGeneralData();
        await LoadPayrollData();
        await LoadMerchantData();

        LoadingData = false;
    }

    public async Task LoadGeneralData()
    {
        if (BusinessState.Value.SelectedBusiness == null)
        {
            await BusinessQueries.Get();
        }

        // Plaid items are fetched only for admin users and only while the stored list is null. An
        // empty list counts as loaded, so it is not fetched again.
        if (AuthState.User.IsInAnyRole(AuthorizationMap.Admins)
            && StateModel.BillingData.PlaidItems == null)
        {
            await GarridexQuery.GetPlaidItems();
        }

        BuildGeneralActionItems();
    }

    public async Task LoadPayrollData()
    {
        // Payroll is skipped when it is switched off or the onboarding step is 2 or lower. For
        // example, step 2 returns here and step 3 goes on. With no selected business, both sides
        // are null, both lifted comparisons are false, and loading continues.
        if (BusinessState.Value.SelectedBusiness?.PayrollActivated == false || (int?)BusinessState.Value.SelectedBusiness?.CheckOnboardingStep <= 2)
        {
            return;
        }

        if (CompanyState.Value.Company == null)
        {
            // The company is requested only when the state holds none, so later runs reuse the
            // stored one.
            await CompanyQueries.Get();
        }

        BuildPayrollActionItems();
    }

    public async Task LoadMerchantData()
    {
        // Only an explicit false skips this step. A null business gives null, which is not false,
        // so the step still runs.
        if (BusinessState.Value.SelectedBusiness?.MerchantActivated == false)
        {
            return;
        }

        BuildMerchantActionItems();
    }

    public void BuildGeneralActionItems()
    {
        // Collect Variables
        var business = BusinessState.Value.SelectedBusiness;
        // This flattens the accounts of every Plaid item and takes the first one flagged as the
        // billing account. When PlaidItems is null the result is null.
        var billingAccount = StateModel.BillingData.PlaidItems?.SelectMany(x => x.PlaidAccounts)?.FirstOrDefault(x => x.IsBillingAccount);

        // No Billing Account
        if (AuthState.User.IsInAnyRole(AuthorizationMap.Admins)
            && billingAccount == null
            && ((business?.MerchantActivated == true
                    && business.MerchantProgramCategory != PartnerProgramCategory.None)
                || business?.PayrollProgramCategory != PartnerProgramCategory.None))
        {
            ActionItems.Add(NO_BILLING_ACCOUNT);
        }

        // Billing Account Not Verified
        if (AuthState.User.IsInAnyRole(AuthorizationMap.Admins)
            && billingAccount != null
            && !string.IsNullOrWhiteSpace(billingAccount.VerificationStatus))
        {
            ActionItems.Add(BILLING_ACCOUNT_NOT_VERIFIED);
        }
    }

    public void BuildPayrollActionItems()
    {
        // A missing company, a missing Onboard, or any status other than Completed adds the
        // onboarding item.
        if (CompanyState.Value.Company == null
            || CompanyState.Value.Company?.Onboard?.Status != CheckOnboardStatus.Completed)
        {
            ActionItems.Add(ONBOARDING_INCOMPLETE);
            return;
        }
    }

    public void BuildMerchantActionItems()
    {

    }

    // Layout
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "d-flex flex-column pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "Height", "100%");
        // The paper fills its container's height, which gives the empty-state block room to center
        // its text.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildPaperContent);
        builder.CloseComponent();
    }

    private void BuildPaperContent(RenderTreeBuilder builder)
    {
        // Header
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-2");
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.h6);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Action Items")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(5, "div");
        builder.OpenComponent<MudDivider>(6);
        builder.AddComponentParameter(7, "Class", "mt-1 mb-5");
        builder.CloseComponent();
        builder.CloseElement();

        // There are three outcomes: a spinner while loading, one row per item when the list has
        // any, and otherwise a centered message.
        if (LoadingData)
        {
            builder.OpenComponent<PRIVETEC.BusinessPortal.Client.Shared.Components.LoadingData>(8);
            builder.AddComponentParameter(9, "Class", "py-16");
            builder.AddComponentParameter(10, "Size", (Size?)Size.Medium);
            builder.CloseComponent();
        }
        else if (ActionItems?.Any() == true)
        {
            // Sequence numbers repeat on every iteration, which Blazor allows inside loops. With
            // no key set, rows are matched to earlier rows by position.
            foreach (var actionItem in ActionItems)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "d-flex align-center gap-4 mb-4");

                builder.OpenComponent<MudIcon>(13);
                builder.AddComponentParameter(14, "Icon", ActionItemUtils.GetSeverityIcon(actionItem.Severity));
                builder.AddComponentParameter(15, "Color", ActionItemUtils.GetSeverityColor(actionItem.Severity));
                builder.AddComponentParameter(16, "Size", Size.Small);
                builder.CloseComponent();

                builder.OpenElement(17, "div");
                builder.OpenComponent<MudText>(18);
                builder.AddComponentParameter(19, "Typo", Typo.subtitle2);
                // Each lambda captures its own actionItem because a C# foreach variable is new on
                // every iteration, so every row shows its own texts.
                builder.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(0, actionItem.Category.Description())));
                builder.CloseComponent();
                builder.OpenComponent<MudText>(21);
                builder.AddComponentParameter(22, "Typo", Typo.body2);
                builder.AddAttribute(23, "ChildContent", (RenderFragment)(text => text.AddContent(0, actionItem.Description)));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<MudIconButton>(24);
                builder.AddComponentParameter(25, "Class", "ml-auto");
                // The icon is passed as raw SVG path markup rather than a named icon constant.
                builder.AddComponentParameter(26, "Icon", "<path clip-rule=\"evenodd\" d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22.7 19l-9.1-9.1c.9-2.3.4-5-1.5-6.9-2-2-5-2.4-7.4-1.3L9 6 6 9 1.6 4.7C.4 7.1.9 10.1 2.9 12.1c1.9 1.9 4.6 2.4 6.9 1.5l9.1 9.1c.4.4 1 .4 1.4 0l2.3-2.3c.5-.4.5-1.1.1-1.4z\"/>");
                builder.AddComponentParameter(27, "Color", Color.Primary);
                builder.AddComponentParameter(28, "Size", Size.Small);
                // The button navigates to the item's Url through Href and has no click handler.
                builder.AddComponentParameter(29, "Href", actionItem.Url);
                builder.CloseComponent();

                builder.CloseElement();
            }
        }
        else
        {
            builder.OpenElement(30, "div");
            // flex-grow-1 lets this block fill the paper's remaining height, so my-auto and
            // mx-auto can center the message in both directions.
            builder.AddAttribute(31, "class", "flex-grow-1 d-flex");
            builder.OpenComponent<MudText>(32);
            builder.AddComponentParameter(33, "Class", "my-auto mx-auto");
            builder.AddComponentParameter(34, "Typo", Typo.h6);
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No Action Items")));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
