/*
 * Loads employee timesheets into the cascaded payroll from a drawer that the parent opens through
 * OpenDrawer. The form's checkbox feeds AdjustPeriodStart, which is passed to the timesheet query.
 * On submit, the query runs behind a loading overlay. On success, the cascaded timesheet list is
 * applied to the payroll and the parent is notified through PayrollUpdated. The drawer closes
 * afterwards in every case.
 */
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public class LoadTimesheetsDrawer : ComponentBase
{
    #region Inject

    [Inject]
    public EmployeeTimesheetQueries EmployeeTimesheetQueries { get; set; } = null!;

    #endregion

    #region Parameters

    /// <summary>
    /// Changed in place by LoadTimesheets. Its Frequency also starts the explanatory text.
    /// </summary>
    [CascadingParameter, EditorRequired]
    private PayrollDto Payroll { get; set; } = null!;
    /// <summary>
    /// This cascaded list, not the query's response, is what gets loaded into the payroll.
    /// </summary>
    [CascadingParameter, EditorRequired]
    public List<EmployeeTimesheetModel> EmployeeTimesheets { get; set; } = null!;
    /// <summary>
    /// Lets the parent react once the payroll has been changed in place.
    /// </summary>
    [Parameter, EditorRequired]
    public Action PayrollUpdated { get; set; } = null!;

    #endregion
    #region Properties

    /// <summary>
    /// Starts true and is sent to GetAll as the adjust-period-start choice.
    /// </summary>
    private bool AdjustPeriodStart { get; set; } = true;

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Changed only by OpenDrawer, LoadTimesheets and the Drawer's OpenChanged callback.
    /// </summary>
    private bool IsOpen { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// StateHasChanged renders the drawer open when a parent calls this outside the component's own
    /// events.
    /// </summary>
    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }

    private async Task LoadTimesheets()
    {
        // The two renders show the overlay before the await and hide it after, whatever the
        // outcome.
        LoadOverlay = true;
        StateHasChanged();
        var response = await EmployeeTimesheetQueries.GetAll(AdjustPeriodStart);
        LoadOverlay = false;
        StateHasChanged();

        // When the fetch failed, or with no timesheet list, the payroll is left unchanged and the
        // page is not notified, but the drawer still closes.
        if (response.Succeeded && EmployeeTimesheets is not null)
        {
            // Runs only after a successful fetch. PayrollUpdated then follows, so the parent sees
            // the changed payroll.
            Payroll.LoadTimesheets(EmployeeTimesheets);

            PayrollUpdated();
        }

        IsOpen = false;
    }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Shared.Drawers.Drawer>(0);
        builder.AddAttribute(1, "Open", IsOpen);
        // The Drawer can close itself, and that writes false back here.
        builder.AddAttribute(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddAttribute(7, "Class", "fw-bold");
            header.AddAttribute(8, "Typo", Typo.h5);
            header.AddAttribute(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Load Timesheet")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            content.OpenComponent<MudText>(14);
            content.AddAttribute(15, "Class", "mb-12");
            content.AddAttribute(16, "Typo", Typo.body1);
            content.AddAttribute(17, "ChildContent", (RenderFragment)(text =>
            {
                // The payroll's frequency description starts the sentence that the markup below
                // continues.
                text.AddContent(18, Payroll.Frequency.Description());
                text.AddMarkupContent(19,
                    " payrolls \n                don't always begin on the start of the work week. Choose whether or not\n                you want to adjust the period start date so that overtime hours can be \n                calculated correctly. The adjusted start date does not affect the \n                payroll's pay period.\n            ");
            }));
            content.CloseComponent();
            content.AddMarkupContent(20, "\n\n            ");
            content.OpenComponent<Forms.LoadTimesheetsForm>(21);
            // The form reports the checkbox back through AdjustPeriodStartChanged, so the query
            // gets the user's choice.
            content.AddAttribute(22, "AdjustPeriodStart", AdjustPeriodStart);
            content.AddAttribute(28, "AdjustPeriodStartChanged", EventCallback.Factory.Create<bool>(this, value => AdjustPeriodStart = value));
            content.AddAttribute(23, "OnSubmitAsync", new Func<Task>(LoadTimesheets));
            content.AddAttribute(24, "ButtonText", "Load Timesheets");
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(25, "\n\n");
        // Rendered after the Drawer, driven by LoadOverlay during the query.
        builder.OpenComponent<Shared.Components.LoadingOverlay>(26);
        builder.AddAttribute(27, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    #endregion
}
