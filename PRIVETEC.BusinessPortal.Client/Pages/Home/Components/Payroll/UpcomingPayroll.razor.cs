/*
 * Shows the next payroll that a user with payroll rights should act on: the pay schedule, pay
 * date, approval deadline and pay period, with buttons to open a draft, copy the latest finished
 * payroll or start a blank one. On first initialization, LoadData fills any empty store slices for
 * the company, payrolls and pay schedules. UpdateUpcomingPayrollDetails then requests paydays for
 * each active schedule and picks the one with the earliest open approval deadline. That path and
 * SwitchPaySchedule both end in UpdateUpcomingData, which sets NextPaySchedule, NextPayDay,
 * PayrollToCopy and DraftPayroll. The hand-built render tree reads only those fields and the two
 * loading flags, so the payroll list in the store must be loaded before any payday filtering or
 * payroll matching runs.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Payroll
{
    /// <summary>
    /// Renders through BuildRenderTree rather than markup, so every element and its sequence number
    /// is written out in this class.
    /// </summary>
    public class UpcomingPayroll : SessionStateComponent
    {
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll.PayrollCommands PayrollCommands { get; set; }

        [Inject] public CompanyQueries CompanyQueries { get; set; }

        [Inject] public PayrollQueries PayrollQueries { get; set; }

        [Inject] public PayScheduleQueries PayScheduleQueries { get; set; }

        /// <summary>
        /// Payrolls and schedules are read through these store slices each time they are needed;
        /// the component itself keeps only the chosen schedule, the chosen payday and the matched
        /// payrolls.
        /// </summary>
        [Inject] public IState<PayScheduleState> PayScheduleState { get; set; }

        [Inject] public IState<CompanyState> CompanyState { get; set; }

        [Inject] public IState<PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.PayrollState> PayrollState { get; set; }

        [Inject] public IState<BusinessState> BusinessState { get; set; }

        /// <summary>
        /// Supplied by a cascading value and dereferenced directly in LoadData, so the component
        /// needs a non-null authentication state from above.
        /// </summary>
        [CascadingParameter] public AuthenticationState AuthState { get; set; }

        /// <summary>
        /// True while LoadData runs after its access check. It hides the Switch Pay Schedule button
        /// and swaps the card body for a spinner. It stays false when LoadData returns early.
        /// </summary>
        public bool LoadingData { get; set; } = false;

        /// <summary>
        /// Drives the LoadingOverlay during the copy, create and schedule switch calls.
        /// </summary>
        public bool LoadOverlay { get; set; } = false;


        /// <summary>
        /// Bound both ways to the dialog through Visible and VisibleChanged. The header button
        /// toggles it and SwitchPaySchedule closes it.
        /// </summary>
        public bool ShowPayScheduleDialog { get; set; } = false;


        /// <summary>
        /// Holds active schedules only and is rebuilt on every access. An unloaded (null) store
        /// list yields an empty sequence rather than null, so callers can count it without a null
        /// check.
        /// </summary>
        public IEnumerable<PayScheduleDto> PaySchedules =>
            PayScheduleState.Value.PaySchedules?.Where(x => x.Active) ??
            [];

        /// <summary>
        /// Holds the selection the card shows. The details and the action buttons render only when
        /// both this and NextPayDay are non-null.
        /// </summary>
        public PayScheduleDto NextPaySchedule { get; set; } = null;
        public CheckPayday NextPayDay { get; set; } = null;

        /// <summary>
        /// The most recent payroll for the shown schedule dated on or before the shown payday, kept
        /// only when it is not a draft. The Copy Recent Payroll button is disabled while this is
        /// null.
        /// </summary>
        public CheckPayroll PayrollToCopy { get; set; } = null;
        /// <summary>
        /// Set only when that most recent payroll falls on the shown payday itself and is still a
        /// draft. When non-null, it replaces both the copy and blank buttons with a link to it.
        /// </summary>
        public CheckPayroll DraftPayroll { get; set; } = null;

        /// <summary>
        /// A new options object is built on each access, so each render hands the dialog a fresh
        /// instance.
        /// </summary>
        public DialogOptions DialogOptions => new DialogOptions()
            { MaxWidth = MaxWidth.Small, BackdropClick = true, CloseButton = true, FullWidth = true };

        /// <summary>
        /// Loads and selects data before calling the base initialization, so the base call runs
        /// after the upcoming payday has been chosen.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await LoadData();
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Fetches only the store slices that are still null, so data already in the store is
        /// reused, then derives the upcoming selection. On the early return nothing is fetched,
        /// LoadingData stays false and the selection stays null, which renders the empty message
        /// for authorized users.
        /// </summary>
        public async Task LoadData()
        {
            //  Check if the user is authorized to manage payroll and if the check company ID is set.
            //  If not, return without loading data.
            if (!AuthState.User.IsInAnyRole(AuthorizationMap.ManagePayroll) ||
                string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
                return;

            // Set before the queries so the spinner covers the whole load, including the payday
            // requests made by UpdateUpcomingPayrollDetails.
            LoadingData = true;

            // The company is needed only for its processing period in NewPayroll, which falls back
            // to a default when it is missing.
            if (CompanyState.Value.Company is null)
                await CompanyQueries.Get();

            // The payroll list is loaded before the selection step because the payday filter
            // excludes dates that already have a non-draft payroll on that schedule. The typed
            // null picks this GetAll overload during overload resolution.
            if (PayrollState.Value.CheckPayrolls is null)
                await PayrollQueries.GetAll((GetAllPayrollRequest)null);

            if (PayScheduleState.Value.PaySchedules is null)
                await PayScheduleQueries.GetAll();

            await UpdateUpcomingPayrollDetails();

            LoadingData = false;
        }

        /// <summary>
        /// Requests paydays for each active schedule one after another, then walks the schedules in
        /// order and keeps the candidate with the earliest approval deadline date. A candidate is
        /// the first payday, in list order, whose deadline is today or later and which has no
        /// non-draft payroll on the same date for that schedule. For example, schedules A, B and C
        /// with candidates three, one and one days out end on B, because C's equal deadline is not
        /// strictly earlier.
        /// </summary>
        public async Task UpdateUpcomingPayrollDetails()
        {
            //  Get the next payroll detail passing the pay schedules
            var paySchedules = new List<PayScheduleDto>(PaySchedules);

            // Stops when no schedule is active. NextPaySchedule and NextPayDay then keep whatever
            // they held, which is null on first load.
            if (paySchedules?.Count == 0)
                return;

            // With a single schedule it is selected up front. UpdateUpcomingData at the end sets
            // it again, and with one schedule the loop picks that same schedule.
            if (paySchedules.Count == 1)
                NextPaySchedule = paySchedules.FirstOrDefault();


            //  Loop to query pay dates from the schedules
            foreach (var paySchedule in paySchedules)
                await PayScheduleQueries.Paydays(paySchedule.PublicId);

            // Running best pair. While upcomingPayday is null, any schedule replaces the pair,
            // even one with no candidate. Once it holds a payday, a null candidate is skipped
            // because the lifted comparison with null is false. When no schedule has an open
            // payday, the last schedule is chosen with a null payday and the card shows No
            // Upcoming Payroll Found.
            PayScheduleDto upcomingPaySched = null;
            CheckPayday upcomingPayday = null;

            //  Once paydays are set, find the upcoming payroll with the earliest approval deadline
            foreach (var paySchedule in paySchedules)
            {
                //  Get the first payday whose approval deadline is today or later and has no non-draft payroll
                var payday = paySchedule?.Paydays?
                    .Where(x =>
                        x.ApprovalDeadline.Date >= DateTime.Today &&
                        !PayrollState.Value.CheckPayrolls
                            .Any(p =>
                                x.Payday.Date == p.Payday?.Date &&
                                p.Status != PRIVETEC.Shared.Enums.Check.CheckPayrollStatus.Draft &&
                                p.PaySchedule == paySchedule.CheckPayScheduleId)
                    )
                    .FirstOrDefault();

                //  If an upcoming payday is already set, the new candidate only takes precedence if its deadline is earlier
                if (upcomingPayday is not null)
                {
                    //  If the payday is not earlier than the upcoming payroll, we skip this pay schedule
                    if (!(payday?.ApprovalDeadline.Date < upcomingPayday.ApprovalDeadline.Date))
                        continue;
                }

                //  Set the upcoming payroll to the first payday found
                upcomingPaySched = paySchedule;
                // Reached on the first schedule, after earlier schedules gave only null
                // candidates, or when the deadline is strictly earlier.
                upcomingPayday = payday;
            }

            // Sets the shown schedule and payday and recomputes the copy and draft matches in one
            // place.
            UpdateUpcomingData(upcomingPaySched, upcomingPayday);
        }

        /// <summary>
        /// StateHasChanged is called around the awaited copy so the overlay appears before the
        /// request and clears after it. On success the browser goes to the new payroll; on failure
        /// the card stays as it was. PayrollToCopy must be non-null, which the disabled state of
        /// its button enforces.
        /// </summary>
        public async Task CopyPayroll()
        {
            LoadOverlay = true;
            StateHasChanged();

            var result = await PayrollCommands.Copy(PayrollToCopy.Id);

            if (result.Succeeded)
                NavigationManager.NavigateTo(PayrollRoutes.Payroll(result.Data.CheckPayroll.Id).Url);

            LoadOverlay = false;
            StateHasChanged();
        }

        /// <summary>
        /// Reads SelectedBusiness.PublicId through the null-forgiving Value, so it expects a
        /// selected business that has an id.
        /// </summary>
        public async Task NewPayroll()
        {
            // Builds a regular payroll for the currently shown schedule and payday. The processing
            // period falls back to FourDay when the company has not been loaded.
            var payroll = new AddPayrollRequest
            {
                BusinessPId = BusinessState.Value.SelectedBusiness.PublicId!.Value,
                ProcessingPeriod = CompanyState.Value.Company?.ProcessingPeriod ??
                                   PRIVETEC.Shared.Enums.Check.CheckProcessingPeriod.FourDay,
                PaySchedule = NextPaySchedule,
                CheckPayday = NextPayDay,
                Type = PRIVETEC.Shared.Enums.Check.CheckPayrollType.Regular
            };

            // The overlay is cleared right after the call returns, before any navigation, whether
            // the call succeeded or failed.
            LoadOverlay = true;

            var result = await PayrollCommands.Add(payroll);
            LoadOverlay = false;

            if (result.Succeeded)
                NavigationManager.NavigateTo(PayrollRoutes.Payroll(result.Data.CheckPayroll.Id).Url);
        }

        /// <summary>
        /// Row clicks in the dialog table go to the same switch as each row's Select button.
        /// </summary>
        private async Task OnPayScheduleClicked(TableRowClickEventArgs<PayScheduleDto> clickEventArgs)
        {
            await SwitchPaySchedule(clickEventArgs.Item);
        }

        /// <summary>
        /// Picking the schedule already shown only closes the dialog. Otherwise, paydays come
        /// straight from the query result and pass the same open-deadline and no-non-draft-payroll
        /// filter as in UpdateUpcomingPayrollDetails, but no deadline comparison is made. The
        /// chosen schedule wins even if another has an earlier deadline, and a null result or no
        /// open payday leads to the empty message.
        /// </summary>
        public async Task SwitchPaySchedule(PayScheduleDto paySchedule)
        {
            if (NextPaySchedule?.PublicId == paySchedule.PublicId)
            {
                ShowPayScheduleDialog = false;
                return;
            }

            LoadOverlay = true;

            //  Query the next paydays for the selected pay schedule
            var result = await PayScheduleQueries.Paydays(paySchedule.PublicId);

            var payday = result?.Data?
                .Where(x =>
                    x.ApprovalDeadline.Date >= DateTime.Today &&
                    !PayrollState.Value.CheckPayrolls
                        .Any(p =>
                            x.Payday.Date == p.Payday?.Date &&
                            p.Status != PRIVETEC.Shared.Enums.Check.CheckPayrollStatus.Draft &&
                            p.PaySchedule == paySchedule.CheckPayScheduleId)
                ).FirstOrDefault();

            //  Update the upcoming payroll details with the new pay schedule and payday
            UpdateUpcomingData(paySchedule, payday);

            LoadOverlay = false;
            ShowPayScheduleDialog = false;
        }

        /// <summary>
        /// Finds the payroll for this schedule with the latest pay date on or before the payday;
        /// when several share that date, MaxBy keeps the first. With a null payday the date
        /// comparison is false for every payroll, nothing matches, and both derived fields end up
        /// null.
        /// </summary>
        private void UpdateUpcomingData(PayScheduleDto paySchedule, CheckPayday payday)
        {
            NextPaySchedule = paySchedule;
            NextPayDay = payday;

            var associatedPayroll = PayrollState.Value.CheckPayrolls?
                .Where(x =>
                    x.PaySchedule == paySchedule?.CheckPayScheduleId &&
                    x.Payday?.Date <= payday?.Payday.Date)
                .MaxBy(x => x.Payday?.Date);

            // A null match also takes the first branch, since null differs from Draft, but that
            // still assigns null. A draft as the latest match blocks copying even when an older
            // non-draft exists. For example, a non-draft on day 1 and a draft on day 15, before a
            // day 15 payday, give no copy target but do give a DraftPayroll.
            PayrollToCopy = associatedPayroll?.Status != PRIVETEC.Shared.Enums.Check.CheckPayrollStatus.Draft
                ? associatedPayroll
                : null;

            // Requires both the same pay date and draft status, so a draft on an earlier date is
            // neither copied nor shown.
            DraftPayroll =
                associatedPayroll?.Payday?.Date == payday?.Payday.Date &&
                associatedPayroll?.Status == PRIVETEC.Shared.Enums.Check.CheckPayrollStatus.Draft
                    ? associatedPayroll
                    : null;
        }

        /// <summary>
        /// Returns true when any payroll for the schedule shares the payday's date, whatever its
        /// status, and false when the payroll list is not loaded. With a null payday it matches
        /// payrolls that also lack a pay date, since both sides are null.
        /// </summary>
        private bool CheckForAssociatedPayroll(PayScheduleDto paySchedule, CheckPayday payday)
        {
            return PayrollState.Value.CheckPayrolls?
                .Where(x =>
                    x.PaySchedule == paySchedule?.CheckPayScheduleId)
                .Any(x => x.Payday?.Date == payday?.Payday.Date) ?? false;
        }

        /// <summary>
        /// Sequence numbers are literals kept unique within this method so Blazor's diff can match
        /// frames across renders; new frames need new fixed numbers, not computed ones. The card,
        /// the schedule dialog and the overlay sit side by side at the root.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddAttribute(1, "Class", "pa-5");
            builder.AddAttribute(2, "Elevation", 8);
            builder.AddAttribute(3, "Height", "100%");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenElement(5, "div");
                paper.AddAttribute(6, "class", "d-flex align-center gap-2");
                paper.OpenComponent<MudText>(7);
                paper.AddAttribute(8, "Typo", Typo.h6);
                paper.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Upcoming Payroll")));
                paper.CloseComponent();

                // The switch button appears only after loading and only when more than one active
                // schedule exists.
                if (!LoadingData && PaySchedules?.Count() > 1)
                {
                    paper.OpenComponent<MudButton>(11);
                    paper.AddAttribute(12, "Class", "ml-auto");
                    paper.AddAttribute(13, "Variant", Variant.Text);
                    paper.AddAttribute(14, "Color", Color.Info);
                    // Toggles rather than sets, so repeated clicks flip the dialog open and
                    // closed.
                    paper.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        ShowPayScheduleDialog = !ShowPayScheduleDialog;
                    }));
                    paper.AddAttribute(16, "ChildContent", (RenderFragment)(button => button.AddContent(17, "Switch Pay Schedule")));
                    paper.CloseComponent();
                }

                paper.CloseElement();

                paper.OpenComponent<MudDivider>(18);
                paper.AddAttribute(19, "Class", "mt-1 mb-5");
                paper.CloseComponent();

                // Role gate for the card body: users in the payroll role get
                // RenderUpcomingPayroll, and others get a required-role notice.
                paper.OpenComponent<Shared.Auth.CustomAuthView>(20);
                paper.AddAttribute(21, "Roles", AuthorizationMap.ManagePayroll);
                // The method group converts to RenderFragment because its signature takes a single
                // RenderTreeBuilder.
                paper.AddAttribute(22, "AuthorizedContent", (RenderFragment)RenderUpcomingPayroll);
                paper.AddAttribute(23, "NotAuthorizedContent", (RenderFragment)(notAuthorized =>
                {
                    notAuthorized.OpenElement(24, "div");
                    notAuthorized.AddAttribute(25, "class", "my-10");
                    notAuthorized.OpenComponent<Shared.Auth.RequiresAuthRole>(26);
                    notAuthorized.CloseComponent();
                    notAuthorized.CloseElement();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();

            // The dialog sits outside the paper so it is not clipped by the card. VisibleChanged
            // keeps ShowPayScheduleDialog in sync when the dialog is closed by its close button or
            // by a backdrop click.
            builder.OpenComponent<MudDialog>(27);
            builder.AddAttribute(28, "Options", DialogOptions);
            builder.AddAttribute(29, "Visible", ShowPayScheduleDialog);
            builder.AddAttribute(30, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value =>
            {
                ShowPayScheduleDialog = value;
            }));
            builder.AddAttribute(31, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenComponent<MudText>(32);
                title.AddAttribute(33, "Typo", Typo.h6);
                title.AddAttribute(34, "ChildContent", (RenderFragment)(text => text.AddContent(35, "Select Pay Schedule")));
                title.CloseComponent();
            }));
            builder.AddAttribute(36, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudTable<PayScheduleDto>>(37);
                content.AddAttribute(38, "Class", "mb-5");
                // Uses the same active-only list as the selection logic, so inactive schedules
                // cannot be picked here.
                content.AddAttribute(39, "Items", PaySchedules);
                content.AddAttribute(40, "Hover", true);
                content.AddAttribute(41, "Dense", false);
                content.AddAttribute(42, "Elevation", 0);
                content.AddAttribute(43, "OnRowClick",
                    EventCallback.Factory.Create<TableRowClickEventArgs<PayScheduleDto>>(this, OnPayScheduleClicked));
                content.AddAttribute(44, "HeaderContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudTh>(45);
                    header.AddAttribute(46, "Class", "");
                    header.AddAttribute(47, "ChildContent", (RenderFragment)(cell => cell.AddContent(48, "Name")));
                    header.CloseComponent();

                    header.OpenComponent<MudTh>(49);
                    header.AddAttribute(50, "Class", "");
                    header.AddAttribute(51, "ChildContent", (RenderFragment)(cell => cell.AddContent(52, "Frequency")));
                    header.CloseComponent();

                    header.OpenComponent<MudTh>(53);
                    header.AddAttribute(54, "Class", "");
                    header.CloseComponent();
                }));
                // The template returns one fragment per row, closing over schedule for the cell
                // text and the Select handler.
                content.AddAttribute(55, "RowTemplate", (RenderFragment<PayScheduleDto>)(schedule => row =>
                {
                    row.OpenComponent<MudTd>(56);
                    row.AddAttribute(57, "Class", "");
                    row.AddAttribute(58, "ChildContent", (RenderFragment)(cell => cell.AddContent(59, schedule.Name)));
                    row.CloseComponent();

                    row.OpenComponent<MudTd>(60);
                    row.AddAttribute(61, "Class", "");
                    row.AddAttribute(62, "ChildContent", (RenderFragment)(cell => cell.AddContent(63, schedule.Frequency.Description())));
                    row.CloseComponent();

                    row.OpenComponent<MudTd>(64);
                    row.AddAttribute(65, "Class", "");
                    row.AddAttribute(66, "ChildContent", (RenderFragment)(cell =>
                    {
                        cell.OpenElement(67, "div");
                        cell.AddAttribute(68, "class", "d-flex justify-end");
                        cell.OpenComponent<MudButton>(69);
                        cell.AddAttribute(70, "Size", Size.Small);
                        cell.AddAttribute(71, "Color", Color.Info);
                        // Select runs SwitchPaySchedule directly for that row's schedule, the same
                        // as a row click.
                        cell.AddAttribute(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchPaySchedule(schedule)));
                        cell.AddAttribute(73, "ChildContent", (RenderFragment)(button => button.AddContent(74, "Select")));
                        cell.CloseComponent();
                        cell.CloseElement();
                    }));
                    row.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Rendered last, after the card and dialog, and driven only by LoadOverlay.
            builder.OpenComponent<Shared.Components.LoadingOverlay>(75);
            builder.AddAttribute(76, "Loading", LoadOverlay);
            builder.CloseComponent();
        }

        /// <summary>
        /// Chooses one of three bodies: a spinner while LoadingData, an empty message when the
        /// schedule or payday is missing, or the details and actions. Sequence numbers restart at 0
        /// because this builder belongs to a separate fragment from BuildRenderTree's.
        /// </summary>
        private void RenderUpcomingPayroll(RenderTreeBuilder builder)
        {
            if (LoadingData)
            {
                builder.OpenComponent<Shared.Components.LoadingData>(0);
                builder.AddAttribute(1, "Class", "py-16");
                builder.AddAttribute(2, "Size", (Size?)Size.Medium);
                builder.CloseComponent();
                return;
            }

            // Also reached when LoadData returned early, since no selection is made in that case.
            if (NextPaySchedule is null || NextPayDay is null)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "d-flex");
                builder.OpenComponent<MudText>(5);
                builder.AddAttribute(6, "Class", "my-16 mx-auto");
                builder.AddAttribute(7, "Typo", Typo.h6);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(9, "No Upcoming Payroll Found")));
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex align-center gap-2 mb-12");
            builder.OpenComponent<MudText>(12);
            builder.AddAttribute(13, "Typo", Typo.h6);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, NextPaySchedule.Name)));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex gap-10 mb-5");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "flex-grow-1");
            builder.OpenComponent<MudGrid>(20);
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(22);
                grid.AddAttribute(23, "xs", 6);
                grid.AddAttribute(24, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(25);
                    item.AddAttribute(26, "Class", "d-flex flex-column flex-grow-1 pa-3");
                    item.AddAttribute(27, "Elevation", 0);
                    item.AddAttribute(28, "Outlined", true);
                    item.AddAttribute(29, "ChildContent", (RenderFragment)(tile =>
                    {
                        tile.OpenComponent<MudText>(30);
                        tile.AddAttribute(31, "Class", "mx-auto");
                        tile.AddAttribute(32, "Typo", Typo.body1);
                        tile.AddAttribute(33, "ChildContent", (RenderFragment)(text => text.AddContent(34, "Pay Date")));
                        tile.CloseComponent();

                        tile.OpenComponent<MudText>(35);
                        tile.AddAttribute(36, "Class", "mx-auto");
                        tile.AddAttribute(37, "Typo", Typo.body1);
                        tile.AddAttribute(38, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenElement(39, "b");
                            // Dates use the MMM dd pattern with the current culture and no year,
                            // as do the deadline and the period below.
                            text.AddContent(40, NextPayDay.Payday.ToString("MMM dd"));
                            text.CloseElement();
                        }));
                        tile.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(41);
                grid.AddAttribute(42, "xs", 6);
                grid.AddAttribute(43, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(44);
                    item.AddAttribute(45, "Class", "d-flex flex-column flex-grow-1 pa-3");
                    item.AddAttribute(46, "Elevation", 0);
                    item.AddAttribute(47, "Outlined", true);
                    item.AddAttribute(48, "ChildContent", (RenderFragment)(tile =>
                    {
                        tile.OpenComponent<MudText>(49);
                        tile.AddAttribute(50, "Class", "mx-auto");
                        tile.AddAttribute(51, "Typo", Typo.body1);
                        tile.AddAttribute(52, "ChildContent", (RenderFragment)(text => text.AddContent(53, "Approve By")));
                        tile.CloseComponent();

                        tile.OpenComponent<MudText>(54);
                        tile.AddAttribute(55, "Class", "mx-auto");
                        tile.AddAttribute(56, "Typo", Typo.body1);
                        tile.AddAttribute(57, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenElement(58, "b");
                            text.AddContent(59, NextPayDay.ApprovalDeadline.ToString("MMM dd"));
                            text.CloseElement();
                        }));
                        tile.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(60);
                grid.AddAttribute(61, "xs", 12);
                grid.AddAttribute(62, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(63);
                    item.AddAttribute(64, "Class", "d-flex flex-column flex-grow-1 pa-3");
                    item.AddAttribute(65, "Elevation", 0);
                    item.AddAttribute(66, "Outlined", true);
                    item.AddAttribute(67, "ChildContent", (RenderFragment)(tile =>
                    {
                        tile.OpenComponent<MudText>(68);
                        tile.AddAttribute(69, "Class", "mx-auto");
                        tile.AddAttribute(70, "Typo", Typo.body1);
                        tile.AddAttribute(71, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(72, "Pay Period (");
                            text.AddContent(73, NextPaySchedule.Frequency.Description());
                            text.AddContent(74, ")");
                        }));
                        tile.CloseComponent();

                        tile.OpenComponent<MudText>(75);
                        tile.AddAttribute(76, "Class", "mx-auto");
                        tile.AddAttribute(77, "Typo", Typo.body1);
                        tile.AddAttribute(78, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenElement(79, "b");
                            text.AddContent(80, NextPayDay.PeriodStart.ToString("MMM dd"));
                            text.CloseElement();
                            // AddMarkupContent is used so the character reference is interpreted
                            // as HTML rather than escaped as text.
                            text.AddMarkupContent(81, " &#8594; ");
                            text.OpenElement(82, "b");
                            text.AddContent(83, NextPayDay.PeriodEnd.ToString("MMM dd"));
                            text.CloseElement();
                        }));
                        tile.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "flex-grow-0");
            builder.OpenComponent<MudGrid>(86);
            builder.AddAttribute(87, "ChildContent", (RenderFragment)(grid =>
            {
                // An open draft for this payday replaces the copy and blank buttons; the return
                // inside the lambda skips adding them.
                if (DraftPayroll is not null)
                {
                    grid.OpenComponent<MudItem>(88);
                    grid.AddAttribute(89, "xs", 12);
                    grid.AddAttribute(90, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudButton>(91);
                        item.AddAttribute(92, "Color", Color.Primary);
                        item.AddAttribute(93, "Variant", Variant.Filled);
                        item.AddAttribute(94, "Size", Size.Large);
                        item.AddAttribute(95, "FullWidth", true);
                        // Href makes the button a link to the draft instead of running a handler.
                        item.AddAttribute(96, "Href", PayrollRoutes.Payroll(DraftPayroll.Id, false).Url);
                        item.AddAttribute(97, "ChildContent", (RenderFragment)(button => button.AddContent(98, "Update & Run Payroll")));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                    return;
                }

                grid.OpenComponent<MudItem>(99);
                grid.AddAttribute(100, "xs", 12);
                grid.AddAttribute(101, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudButton>(102);
                    item.AddAttribute(103, "Color", Color.Primary);
                    item.AddAttribute(104, "Variant", Variant.Filled);
                    item.AddAttribute(105, "Size", Size.Large);
                    item.AddAttribute(106, "FullWidth", true);
                    // Disabled when there is no non-draft payroll on or before this payday to
                    // copy.
                    item.AddAttribute(107, "Disabled", PayrollToCopy is null);
                    item.AddAttribute(108, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyPayroll));
                    item.AddAttribute(109, "ChildContent", (RenderFragment)(button => button.AddContent(110, "Copy Recent Payroll")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(111);
                grid.AddAttribute(112, "xs", 12);
                grid.AddAttribute(113, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudButton>(114);
                    item.AddAttribute(115, "Color", Color.Primary);
                    item.AddAttribute(116, "Variant", Variant.Outlined);
                    item.AddAttribute(117, "Size", Size.Large);
                    item.AddAttribute(118, "FullWidth", true);
                    // NewPayroll sends the shown schedule and payday, which are both set whenever
                    // this branch renders.
                    item.AddAttribute(119, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NewPayroll));
                    item.AddAttribute(120, "ChildContent", (RenderFragment)(button => button.AddContent(121, "Start As Blank Payroll")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
