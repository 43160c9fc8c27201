/*
 * Renders a "Recent Payrolls" card. For users in a ViewAnalytics role it draws a bar chart of
 * total liability for non-draft payrolls whose payday falls within the last six months. Loading
 * follows the same steps as PayrollsBreakdown: OnInitializedAsync awaits the base class, then
 * LoadData checks the role and company id and calls PayrollQueries.GetAll only while the store's
 * CheckPayrolls is null. Rendering chooses a loading indicator, the chart or
 * AnalyticsNotAvailable, based on LoadingData and on whether Payrolls has any items. The chart is
 * given the lazy Payrolls query itself, so the six-month cutoff is measured from the current day
 * each time it is enumerated.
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
#line (1,2)-(18,32) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
using PRIVETEC.BusinessPortal.Client.Shared.Auth;
using Fluxor;
using Microsoft.AspNetCore.Components.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line (19,2)-(22,22) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
using PRIVETEC.Shared.Authentication;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;

#line default
#line hidden
#nullable disable
#nullable restore
#line (23,2)-(29,34) "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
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
    public class RecentPayrolls : SessionStateComponent
    {
#pragma warning disable 1998
        /// <summary>
        /// Same layout as the totals card, with a different heading and a bar chart. Sequence
        /// numbers must stay unique and in order within this method.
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
                    __builder3.AddMarkupContent(10, "\n            Recent Payrolls\n        ");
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
                // Uses the same ViewAnalytics roles that LoadData checks, so the fetch and the
                // chart are gated alike.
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
#line 25 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
         // While LoadData awaits the fetch, this branch shows the spinner instead of the chart.
         if(!LoadingData)
        {
            // An empty result shows AnalyticsNotAvailable even when the store has payrolls, for
            // example when all are drafts or older than six months.
            if(Payrolls?.Any() ?? false)
            {

#line default
#line hidden
#nullable disable
                // Charts CheckPayroll items directly, with no intermediate ChartData list as in
                // the totals card.
                __builder3.OpenComponent<global::ApexCharts.ApexChart<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayroll>>(18);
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
                    __builder4.OpenComponent<global::ApexCharts.ApexPointSeries<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayroll>>(21);
                    // Receives the filtered, payday-ordered query, so the items reach the chart
                    // oldest first.
                    __builder4.AddComponentParameter(22, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                    global::System.Collections.Generic.IEnumerable<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayroll>
#nullable restore
#line default
#line hidden
#nullable disable
                    >(
#nullable restore
#line 35 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
                                                               Payrolls

#line default
#line hidden
#nullable disable
                    ));
                    // Legend and tooltip name for the single series.
                    __builder4.AddComponentParameter(23, "Name", "Total Liabilities");
                    // Labels each payroll by payday as a short month name and a two-digit day, in
                    // the current culture. A null Payday cannot reach this point, because the
                    // filter's date comparison is false for null.
                    __builder4.AddComponentParameter(24, "XValue", (System.Func<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayroll, object>)((CheckPayroll x) => 
#nullable restore
#line 37 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
                                   x.Payday?.ToString("MMM dd")

#line default
#line hidden
#nullable disable
                    ));
                    // YAggregate gets the items that share one X label and sums their Liability.
                    // Two payrolls on the same payday, with liabilities 400 and 600, become one
                    // bar of 1000.
                    __builder4.AddComponentParameter(25, "YAggregate", (System.Func<System.Collections.Generic.IEnumerable<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayroll>, decimal?>)((IEnumerable<CheckPayroll> x) => 
#nullable restore
#line 38 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
                                                              x.Sum(y => y.Totals.Liability)

#line default
#line hidden
#nullable disable
                    ));
                    // Bar type gives one vertical bar per distinct payday label.
                    __builder4.AddComponentParameter(26, "SeriesType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
#nullable restore
#line default
#line hidden
#nullable disable
                    global::ApexCharts.SeriesType
#nullable restore
#line default
#line hidden
#nullable disable
                    >(global::ApexCharts.SeriesType.Bar));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
#nullable restore
#line 40 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
            }
            else
            {

#line default
#line hidden
#nullable disable
                // Shown when no payroll passes the draft and date filter.
                __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Components.AnalyticsNotAvailable>(27);
                __builder3.CloseComponent();
#nullable restore
#line 42 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
            }
        }
        else
        {

#line default
#line hidden
#nullable disable
                // Medium spinner shown while LoadingData is true.
                __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Components.LoadingData>(28);
                __builder3.AddComponentParameter(29, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<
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
#line 46 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
        }
    

#line default
#line hidden
#nullable disable
                }
                ));
                // Shown to users who do not pass the CustomAuthView role check, with
                // RequiresAuthRole inside a spaced div.
                __builder2.AddAttribute(30, "NotAuthorizedContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(31, "div");
                    __builder3.AddAttribute(32, "class", "my-16");
                    __builder3.OpenComponent<global::PRIVETEC.BusinessPortal.Client.Shared.Auth.RequiresAuthRole>(33);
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
#line 52 "C:\Mimezo\Code\WelroLio\Development\V2\Client\BusinessPortal\BusinessPortal.Web\Pages\Home\Components\Payroll\RecentPayrolls.razor"
       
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
    /// Keeps non-draft payrolls with a Payday on or after six months before today, oldest first.
    /// AddMonths clamps a day past the end of the target month to that month's last day.
    /// DateTime.Today is read again on each enumeration.
    /// </summary>
    public IEnumerable<CheckPayroll>? Payrolls => PayrollState.Value.CheckPayrolls?
        .Where(x => x.Status != CheckPayrollStatus.Draft && x.Payday >= DateTime.Today.AddMonths(-6))
        .OrderBy(x => x.Payday);

    /// <summary>
    /// Awaits the base initialization first, so LoadData runs after whatever that base sets up.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await LoadData();
    }

    /// <summary>
    /// Returns early without touching LoadingData if the role or company-id check fails, leaving
    /// the view on whatever the store already holds.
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

        // Only a null list triggers a fetch, and PayrollsBreakdown checks the same state.
        // Whichever component runs first makes the call, and an empty list is never fetched again.
        if (
            PayrollState.Value.CheckPayrolls == null
        )
            await PayrollQueries.GetAll();

        // If GetAll throws, this line is skipped and the flag keeps its true value.
        LoadingData = false;
    }

#line default
#line hidden
#nullable disable
    }
}
#pragma warning restore 1591
