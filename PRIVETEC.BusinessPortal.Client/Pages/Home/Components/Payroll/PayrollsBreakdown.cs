/*
 * Renders a "Payroll Totals" card. For users in a ViewAnalytics role it shows a donut chart that
 * splits the summed totals of non-draft payrolls into four categories. OnInitializedAsync awaits
 * the base class, then LoadData, which calls PayrollQueries.GetAll only if the Fluxor payroll
 * state has no list yet. While LoadData runs, BuildRenderTree shows a loading indicator. After
 * that it shows either the chart or AnalyticsNotAvailable, depending on whether Payrolls has any
 * items. The chart reads Totals, which calls AggregateData over the lazy Payrolls query, so the
 * sums are recomputed from the current state on every render.
 */
#pragma warning disable 1591


namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Payroll
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
#nullable restore
#line (1,2)-(18,32) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
using PRIVETEC.BusinessPortal.Client.Shared.Auth;
using Fluxor;
using Microsoft.AspNetCore.Components.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line (19,2)-(22,22) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
using PRIVETEC.Shared.Authentication;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;

#line default
#line hidden
#nullable disable
#nullable restore
#line (23,2)-(29,34) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models.Analytics;
using PRIVETEC.Shared.Requests.Payroll;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Derives from SessionStateComponent, and the base OnInitializedAsync is awaited before this
    /// component loads any data.
    /// </summary>
    public class PayrollsBreakdown : SessionStateComponent
    {
#pragma warning disable 1998
        /// <summary>
        /// Lays out a heading row, a divider and a CustomAuthView. The integer passed with each
        /// builder call is a sequence number that identifies that frame when renders are compared,
        /// so each one must stay unique and in order within this method.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudPaper>(0);
            __builder.AddComponentParameter(1, "Class", "pa-5");
            __builder.AddComponentParameter(2, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
            int
#nullable restore
#line default
#line hidden
#nullable disable
            >(8));
            __builder.AddComponentParameter(3, "Height", "100%");
            __builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "d-flex align-center gap-2");
                __builder2.OpenComponent<global::MudBlazor.MudText>(7);
                __builder2.AddComponentParameter(8, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                global::MudBlazor.Typo
#nullable restore
#line default
#line hidden
#nullable disable
                >(global::MudBlazor.Typo.h6));
                __builder2.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(10, "\n            Payroll Totals\n        ");
                }
                ));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(11, "\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudDivider>(12);
                __builder2.AddComponentParameter(13, "Class", "mt-1 mb-5");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(14, "\n\n    ");
                __builder2.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Auth.CustomAuthView>(15);
                // Receives AuthorizationMap.ViewAnalytics, the same role list LoadData checks, so
                // the fetch and the chart are gated on the same roles.
                __builder2.AddComponentParameter(16, "Roles", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                global::PRIVETEC.Shared.Enums.AuthRole[]
#nullable restore
#line default
#line hidden
#nullable disable
                >(AuthorizationMap.ViewAnalytics));
                __builder2.AddAttribute(17, "AuthorizedContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
#nullable restore
#line 24 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
         // LoadingData is true while LoadData awaits GetAll, and a render can happen during that
         // await, so this branch shows the spinner until the flag clears.
         if(!LoadingData)
        {
            // Payrolls is null when the store holds no list, and "?? false" treats null the same
            // as an empty result. For example, a store holding only drafts filters to empty and
            // shows AnalyticsNotAvailable.
            if(Payrolls?.Any() ?? false)
            {

#line default
#line hidden
#nullable disable
                __builder3.OpenComponent<global::ApexCharts.ApexChart<PRIVETEC.Shared.Models.Analytics.ChartData<decimal>>>(18);
                __builder3.AddComponentParameter(19, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                object
#nullable restore
#line default
#line hidden
#nullable disable
                >(320));
                __builder3.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::ApexCharts.ApexPointSeries<PRIVETEC.Shared.Models.Analytics.ChartData<decimal>>>(21);
                    // Totals calls AggregateData on each access, so every render hands the chart a
                    // newly built four-item list.
                    __builder4.AddComponentParameter(22, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                    global::System.Collections.Generic.IEnumerable<PRIVETEC.Shared.Models.Analytics.ChartData<decimal>>
#nullable restore
#line default
#line hidden
#nullable disable
                    >(
#nullable restore
#line 34 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
                                                                          Totals

#line default
#line hidden
#nullable disable
                    ));
                    // The slice label is the category name that AggregateData gives each ChartData
                    // item.
                    __builder4.AddComponentParameter(23, "XValue", (System.Func<PRIVETEC.Shared.Models.Analytics.ChartData<decimal>, object>)((ChartData<decimal> x) => 
#nullable restore
#line 36 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
                                          x.XValue

#line default
#line hidden
#nullable disable
                    ));
                    // The slice size is the summed amount for that category.
                    __builder4.AddComponentParameter(24, "YValue", (System.Func<PRIVETEC.Shared.Models.Analytics.ChartData<decimal>, decimal?>)((ChartData<decimal> x) => 
#nullable restore
#line 37 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
                                            x.YValue

#line default
#line hidden
#nullable disable
                    ));
                    // Donut type draws each of the four ChartData items as one slice of the ring.
                    __builder4.AddComponentParameter(25, "SeriesType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                    global::ApexCharts.SeriesType
#nullable restore
#line default
#line hidden
#nullable disable
                    >(global::ApexCharts.SeriesType.Donut));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
#nullable restore
#line 39 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
            }
            else
            {

#line default
#line hidden
#nullable disable
                __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Components.AnalyticsNotAvailable>(26);
                __builder3.CloseComponent();
#nullable restore
#line 41 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
            }
        }
        else
        {

#line default
#line hidden
#nullable disable
                __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Components.LoadingData>(27);
                __builder3.AddComponentParameter(28, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                global::MudBlazor.Size?
#nullable restore
#line default
#line hidden
#nullable disable
                >(global::MudBlazor.Size.Medium));
                __builder3.CloseComponent();
#nullable restore
#line 45 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
        }
    

#line default
#line hidden
#nullable disable
                }
                ));
                // Shown to users who do not pass the CustomAuthView role check, with
                // RequiresAuthRole inside a spaced div.
                __builder2.AddAttribute(29, "NotAuthorizedContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(30, "div");
                    __builder3.AddAttribute(31, "class", "my-16");
                    __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Auth.RequiresAuthRole>(32);
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
#pragma warning restore 1998
#nullable restore
#line 51 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\PayrollsBreakdown.razor"
       
    /// <summary>
    /// GetAll is called only when PayrollState holds no payroll list.
    /// </summary>
    [Inject] public PayrollQueries PayrollQueries { get; set; } = null!;
    /// <summary>
    /// Source of CheckPayrolls for both the Payrolls query and the null check in LoadData.
    /// </summary>
    [Inject] public IState<PayrollState> PayrollState { get; set; } = null!;
    /// <summary>
    /// Read only for SelectedBusiness?.CheckCompanyId; a blank or missing id stops LoadData.
    /// </summary>
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;

    /// <summary>
    /// Cascaded in, and its User is dereferenced in LoadData, so a cascade must be present when the
    /// component initializes.
    /// </summary>
    [CascadingParameter] public AuthenticationState AuthState { get; set; } = null!;

    /// <summary>
    /// Set only by LoadData; BuildRenderTree reads it to pick the spinner branch.
    /// </summary>
    public bool LoadingData { get; set; }
    /// <summary>
    /// Draft payrolls are left out, so draft amounts never reach the totals. The result is a
    /// lazy query over the store, so each enumeration reads whatever the state holds at that
    /// moment. It is null while the store has no payroll list.
    /// </summary>
    public IEnumerable<CheckPayroll>? Payrolls => PayrollState.Value.CheckPayrolls?
        .Where(x => x.Status != CheckPayrollStatus.Draft)
        .OrderBy(x => x.Payday);

    /// <summary>
    /// Computed on each read, with no cached value.
    /// </summary>
    public IEnumerable<ChartData<decimal>> Totals => AggregateData();

    /// <summary>
    /// Awaits the base initialization first, so LoadData runs after whatever that base sets up.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await LoadData();
    }

    /// <summary>
    /// Returns early without touching LoadingData if the user lacks a ViewAnalytics role or the
    /// selected business has no non-blank CheckCompanyId. In that case the view uses whatever the
    /// store already holds.
    /// </summary>
    public async Task LoadData()
    {
        if (
            !AuthState.User.IsInAnyRole(AuthorizationMap.ViewAnalytics) ||
            string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId)
        )
            return;

        // Raised before the await so the render that happens during the fetch shows the spinner.
        LoadingData = true;

        // Only a null list triggers a fetch. An empty list counts as loaded and is not fetched
        // again. RecentPayrolls makes the same check against the same state.
        if (
            PayrollState.Value.CheckPayrolls == null
        )
            await PayrollQueries.GetAll();

        // If GetAll throws, this line is skipped and the flag keeps its true value.
        LoadingData = false;
    }

    /// <summary>
    /// Builds four items in a fixed order, each summing one pair or field of Totals across all
    /// non-draft payrolls. For example, EmployeeGross 1000 and 1500 with EmployeeReimbursements 50
    /// and 0 give Employee Gross = 1050 + 1500 = 2550.
    /// </summary>
    public IEnumerable<ChartData<decimal>> AggregateData()
    {
        var data = new List<ChartData<decimal>>();

        // The ! applies to the nullable result before "?? false". An empty list gives !false =
        // true and returns no items. A null list gives null ?? false = false and falls through,
        // where each "?? decimal.Zero" yields a zero amount, producing four zero items.
        if(!Payrolls?.Any() ?? false) return data;

        // Employee gross is counted together with employee reimbursements.
        data.Add(new ChartData<decimal>(
            "Employee Gross",
            Payrolls?.Sum(x => (x.Totals.EmployeeGross + x.Totals.EmployeeReimbursements)) ?? decimal.Zero
        ));
        // Contractor gross is counted together with contractor reimbursements, matching the
        // employee item above.
        data.Add(new ChartData<decimal>(
            "Contractor Gross",
            Payrolls?.Sum(x => (x.Totals.ContractorGross + x.Totals.ContractorReimbursements)) ?? decimal.Zero
        ));
        // Each Sum enumerates Payrolls again, so the store list is filtered and sorted once per
        // category.
        data.Add(new ChartData<decimal>(
            "Company Taxes",
            Payrolls?.Sum(x => x.Totals.CompanyTaxes) ?? decimal.Zero
        ));
        // Company benefits are summed on their own, with no reimbursement term added.
        data.Add(new ChartData<decimal>(
            "Company Benefits",
            Payrolls?.Sum(x => x.Totals.CompanyBenefits) ?? decimal.Zero
        ));

        // Always four items here, in the order added, and the chart draws the slices in that
        // order.
        return data;
    }

#line default
#line hidden
#nullable disable
    }
}
#pragma warning restore 1591
