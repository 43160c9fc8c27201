/*
 * Edits the payroll currently selected in Fluxor state inside a drawer, with its render tree built
 * by hand. Opening copies the selected payroll into an update request, and that request also acts
 * as the drawer's open flag. OpenDrawer fetches pay schedules if the state has none, then fills in
 * the request's pay schedule and matching payday before the form edits it. On submit, Update sends
 * the request through PayrollCommands and closes the drawer only on success. The form also gets
 * fetch callbacks and the processing periods the company allows.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.PaySchedule;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public class EditPayrollDrawer : ComponentBase
{
    #region Inject

    [Inject]
    public PayrollCommands PayrollCommands { get; set; } = null!;
    [Inject]
    public PayScheduleQueries PayScheduleQueries { get; set; } = null!;
    [Inject]
    public IState<PayrollState> PayrollState { get; set; } = null!;
    [Inject]
    public IState<CompanyState> CompanyState { get; set; } = null!;
    [Inject]
    public IState<PayScheduleState> PayScheduleState { get; set; } = null!;

    #endregion
    #region Properties

    /// <summary>
    /// Read from state on every access. With no payroll selected, opening yields a null request, so
    /// the drawer stays closed.
    /// </summary>
    private PayrollDto? Payroll => PayrollState.Value.SelectedPayroll;

    /// <summary>
    /// Null when the company state holds no company. That null falls to the default arm below,
    /// allowing every period.
    /// </summary>
    private CheckProcessingPeriod? DefaultProcessingPeriod => CompanyState.Value.Company?.ProcessingPeriod;

    /// <summary>
    /// A company set to FourDay may only offer FourDay; any other company, or none, may
    /// choose any processing period.
    /// </summary>
    private IEnumerable<CheckProcessingPeriod> AllowedProcessingPeriods => DefaultProcessingPeriod switch
    {
        CheckProcessingPeriod.FourDay => [ CheckProcessingPeriod.FourDay ],
        _ => Enum.GetValues<CheckProcessingPeriod>()
    };

    /// <summary>
    /// Both the form's model and the source of IsOpen. The form receives this same object.
    /// </summary>
    private UpdatePayrollRequest? UpdatePayrollRequest { get; set; }

    private bool LoadingData { get; set; }

    private bool LoadOverlay { get; set; }

    private bool IsOpen
    {
        get => UpdatePayrollRequest is not null;
        // Setting true builds a fresh request from the selected payroll, discarding any earlier
        // unsaved edits. Setting false drops the request. If Payroll is null, setting true still
        // leaves IsOpen false.
        set => UpdatePayrollRequest = value
            ? Payroll?.ToRequest()
            : null;
    }

    #endregion

    #region Methods

    public async Task OpenDrawer()
    {
        // Open first and render, so the drawer appears before the awaits below finish.
        IsOpen = true;
        StateHasChanged();

        // Load PaySchedules
        if (PayScheduleState.Value.PaySchedules is null)
        {
            // Runs only when the state has no schedules. The code below reads schedules from
            // PayScheduleState, not from this call's result.
            await PayScheduleQueries.GetAll();
        }

        // Set the default PaySchedule
        if (UpdatePayrollRequest?.Type is CheckPayrollType.Regular)
        {
            // Matches the schedule whose PublicId equals the payroll's PaySchedulePId. A null list
            // or no match leaves it null, which skips the payday lookup below.
            UpdatePayrollRequest.PaySchedule = PayScheduleState.Value.PaySchedules
                ?.FirstOrDefault(x => x.PublicId == Payroll?.PaySchedulePId);
        }

        // Set the CheckPayday based on the PaySchedule and Payday
        if (UpdatePayrollRequest?.PaySchedule?.PublicId is not null && UpdatePayrollRequest.PaySchedule is not null)
        {
            var response = await PayScheduleQueries.Paydays(UpdatePayrollRequest.PaySchedule.PublicId);
            
            // Picks the first payday whose date, as a DateOnly, equals the request's Payday. It is
            // null if Data is null or nothing matches.
            UpdatePayrollRequest.CheckPayday = response.Data?.FirstOrDefault(x => x.Payday.Date.ToDateOnly() == UpdatePayrollRequest.Payday);
        }

        LoadingData = false;
        StateHasChanged();
    }

    private async Task Update()
    {
        // Guards against a submit after the drawer has closed and dropped the request.
        if (UpdatePayrollRequest is null) return;

        // The overlay covers the page during the update and is cleared whether or not it
        // succeeded.
        LoadOverlay = true;
        StateHasChanged();
        var response = await PayrollCommands.Update(UpdatePayrollRequest);
        // The drawer closes only when the update succeeded.
        if (response.Succeeded)
        {
            // Closing sets the request to null, so a later open starts again from the selected
            // payroll.
            IsOpen = false;
        }
        LoadOverlay = false;
    }

    /// <summary>
    /// Handed to the form so it can fetch pay schedules itself.
    /// </summary>
    private async Task<HttpResult<List<PayScheduleDto>>> LoadPaySchedules()
    {
        return await PayScheduleQueries.GetAll();
    }

    private async Task<HttpResult<List<CheckPayday>>> LoadPaydays(Guid paySchedulePId)
    {
        // Calls the three-argument overload with both extra arguments false, unlike the
        // two-argument call in OpenDrawer.
        return await PayScheduleQueries.Paydays(paySchedulePId, false, false);
    }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Shared.Drawers.Drawer>(0);
        builder.AddAttribute(1, "Open", IsOpen);
        // Two-way binding: when the Drawer closes itself, IsOpen becomes false and the request is
        // discarded.
        builder.AddAttribute(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddAttribute(7, "Class", "fw-bold");
            header.AddAttribute(8, "Typo", Typo.h5);
            header.AddAttribute(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Update Payroll")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            // While LoadingData is true, a loading placeholder replaces the form.
            if (!LoadingData)
            {
                // With no request, the content area stays empty.
                if (UpdatePayrollRequest is not null)
                {
                    content.OpenComponent<MudText>(14);
                    content.AddAttribute(15, "Class", "mb-12");
                    content.AddAttribute(16, "Typo", Typo.body1);
                    content.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(18,
                        "\n                        Complete the information below to update an existing payroll.\n                        You'll then be able to add employee and contractor payments to this payoll.\n                    ")));
                    content.CloseComponent();

                    content.OpenComponent<Forms.PayrollForm>(19);
                    content.AddAttribute(20, "PayrollRequest", (IPayrollRequest)UpdatePayrollRequest);
                    content.AddAttribute(21, "OnSubmitAsync", new Func<Task>(Update));
                    content.AddAttribute(22, "ButtonText", "Update Payroll");
                    // Passes the state's schedule list as it stands at this render, which may be
                    // null.
                    content.AddAttribute(23, "PaySchedules", PayScheduleState.Value.PaySchedules);
                    content.AddAttribute(24, "FetchPaySchedules", new Func<Task<HttpResult<List<PayScheduleDto>>>>(LoadPaySchedules));
                    content.AddAttribute(25, "FetchPaydays", new Func<Guid, Task<HttpResult<List<CheckPayday>>>>(LoadPaydays));
                    content.AddAttribute(26, "DefaultProcessingPeriod", DefaultProcessingPeriod);
                    // For example, a company set to FourDay gets a single-item list, FourDay.
                    content.AddAttribute(27, "AllowedProcessingPeriods", AllowedProcessingPeriods);
                    content.CloseComponent();
                }
            }
            else
            {
                content.OpenComponent<Shared.Components.LoadingData>(28);
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(29, "\n\n");
        // The overlay sits outside the Drawer, so it can cover the page while Update runs.
        builder.OpenComponent<Shared.Components.LoadingOverlay>(30);
        builder.AddAttribute(31, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    #endregion
}
