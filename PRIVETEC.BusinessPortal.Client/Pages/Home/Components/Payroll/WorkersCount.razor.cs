/*
 * Shows a dashboard card that counts active employees and contractors by whether their onboarding
 * status is Completed, and draws the counts as two bar series. On initialization it checks for the
 * analytics role and a selected business with a company id. It fetches employee and contractor
 * lists through the query services only when the store holds none, then aggregates the counts from
 * the Fluxor state. The markup is built by hand with a render tree builder. Inside the authorized
 * area it shows a loader, the chart or a not-available notice, depending on LoadingData and
 * whether either list has items.
 */
using ApexCharts;
using PRIVETEC.BusinessPortal.Client.Shared.Auth;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Analytics;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Payroll
{
    public class WorkersCount : SessionStateComponent
    {
        [Inject] public EmployeeQueries EmployeeQueries { get; set; }
        [Inject] public ContractorQueries ContractorQueries { get; set; }
        [Inject] public IState<EmployeeState> EmployeeState { get; set; }
        [Inject] public IState<ContractorState> ContractorState { get; set; }
        [Inject] public IState<BusinessState> BusinessState { get; set; }

        [CascadingParameter] public AuthenticationState AuthState { get; set; }

        /// <summary>
        /// Each list holds two points, Employees then Contractors, and is replaced on every
        /// AggregateData call; both stay null until the first call.
        /// </summary>
        public List<ChartData<int>> OnboardedWorkers { get; set; }
        public List<ChartData<int>> NotOnboardedWorkers { get; set; }
        public bool LoadingData { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            await LoadData();
        }

        public async Task LoadData()
        {
            // Returns before LoadingData is set, so an unauthorized user or a business without a
            // company id leaves the previous counts untouched.
            if (!AuthState.User.IsInAnyRole(AuthorizationMap.ViewAnalytics) ||
                string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId)) return;

            // Set before the awaits so that a render during the first await of OnInitializedAsync
            // shows the loader.
            LoadingData = true;

            // Only a null list triggers a fetch; an already loaded but empty list is not fetched
            // again.
            if (EmployeeState.Value.Employees is null)
                await EmployeeQueries.GetAll(null, false, true);

            if (ContractorState.Value.Contractors is null)
                await ContractorQueries.GetAll(null, false, true);

            // Counts are read back from the store state, not from the values the GetAll calls
            // return.
            AggregateData();

            LoadingData = false;
        }

        public void AggregateData()
        {
            OnboardedWorkers = new();
            NotOnboardedWorkers = new();

            // Inactive workers are dropped; a null list stays null and each count below falls back
            // to 0 through ??.
            var activeEmployees = EmployeeState.Value.Employees?.Where(x => x.Active);
            var activeContractors = ContractorState.Value.Contractors?.Where(x => x.Active);

            // A worker with null Details yields a null status, which is unequal to Completed, so
            // it lands in the not-onboarded count. For example, active employees with statuses
            // Completed, another status and null Details give 1 onboarded and 2 not onboarded.
            var onboardedEmployeesCount =
                activeEmployees?.Count(x => x.Details?.Onboard.Status == CheckOnboardStatus.Completed) ?? 0;
            var notOnboardedEmployeesCount =
                activeEmployees?.Count(x => x.Details?.Onboard.Status != CheckOnboardStatus.Completed) ?? 0;

            var onboardedContractorsCount = activeContractors?
                .Count(x => x.Details?.Onboard.Status == CheckOnboardStatus.Completed) ?? 0;
            var notOnboardedContractorsCount = activeContractors?
                .Count(x => x.Details?.Onboard.Status != CheckOnboardStatus.Completed) ?? 0;

            // The x labels match across both lists, so the chart groups each series' bars under
            // the Employees and Contractors categories.
            OnboardedWorkers.Add(new ChartData<int>("Employees", onboardedEmployeesCount));
            OnboardedWorkers.Add(new ChartData<int>("Contractors", onboardedContractorsCount));

            NotOnboardedWorkers.Add(new ChartData<int>("Employees", notOnboardedEmployeesCount));
            NotOnboardedWorkers.Add(new ChartData<int>("Contractors", notOnboardedContractorsCount));
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The literal sequence numbers let Blazor diff renders and stay distinct across the
            // nested fragments below; reusing one would confuse the diff.
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-5");
            builder.AddComponentParameter(2, "Elevation", 8);
            builder.AddComponentParameter(3, "Height", "100%");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildPaperContent);
            builder.CloseComponent();
        }

        private void BuildPaperContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex align-center gap-2");
            builder.OpenComponent<MudText>(7);
            builder.AddComponentParameter(8, "Typo", Typo.h6);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Workers Status")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MudDivider>(12);
            builder.AddComponentParameter(13, "Class", "mt-1 mb-5");
            builder.CloseComponent();

            builder.OpenComponent<CustomAuthView>(15);
            // CustomAuthView checks the same role list that LoadData checks before loading
            // anything.
            builder.AddComponentParameter(16, "Roles", AuthorizationMap.ViewAnalytics);
            builder.AddAttribute(17, "AuthorizedContent", (RenderFragment)BuildAuthorizedContent);
            builder.AddAttribute(36, "NotAuthorizedContent", (RenderFragment)BuildNotAuthorizedContent);
            builder.CloseComponent();
        }

        private void BuildAuthorizedContent(RenderTreeBuilder builder)
        {
            // Loading takes priority. A chart is shown once either list has any item, even if all
            // are inactive, which gives bars of zero; the notice appears only when both lists are
            // null or empty.
            if (LoadingData)
            {
                builder.OpenComponent<LoadingData>(34);
                builder.AddComponentParameter(35, "Size", (MudBlazor.Size?)MudBlazor.Size.Medium);
                builder.CloseComponent();
            }
            else if (EmployeeState.Value.Employees?.Any() == true || ContractorState.Value.Contractors?.Any() == true)
            {
                builder.OpenComponent<ApexChart<ChartData<int>>>(18);
                builder.AddAttribute(19, "ChildContent", (RenderFragment)BuildChartSeries);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnalyticsNotAvailable>(33);
                builder.CloseComponent();
            }
        }

        private void BuildChartSeries(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ApexPointSeries<ChartData<int>>>(20);
            builder.AddComponentParameter(21, "Name", "Onboarding Complete");
            // The cast matches the parameter's declared IEnumerable type, because the property is
            // a List.
            builder.AddComponentParameter(22, "Items", (IEnumerable<ChartData<int>>)OnboardedWorkers);
            builder.AddComponentParameter(23, "XValue", new Func<ChartData<int>, object>(x => x.XValue));
            // The int count converts implicitly to the decimal? the series expects.
            builder.AddComponentParameter(24, "YValue", new Func<ChartData<int>, decimal?>(x => x.YValue));
            builder.AddComponentParameter(25, "SeriesType", SeriesType.Bar);
            builder.CloseComponent();

            // This second series reads the same x labels, so its bars sit beside the first series'
            // bars in each category.
            builder.OpenComponent<ApexPointSeries<ChartData<int>>>(27);
            builder.AddComponentParameter(28, "Name", "Onboarding Incomplete");
            builder.AddComponentParameter(29, "Items", (IEnumerable<ChartData<int>>)NotOnboardedWorkers);
            builder.AddComponentParameter(30, "XValue", new Func<ChartData<int>, object>(x => x.XValue));
            builder.AddComponentParameter(31, "YValue", new Func<ChartData<int>, decimal?>(x => x.YValue));
            builder.AddComponentParameter(32, "SeriesType", SeriesType.Bar);
            builder.CloseComponent();
        }

        private void BuildNotAuthorizedContent(RenderTreeBuilder builder)
        {
            // The my-16 margin spaces out the role-required message that CustomAuthView shows in
            // place of the chart.
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "my-16");
            builder.OpenComponent<RequiresAuthRole>(39);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
