/*
 * Renders a MudBlazor form that edits a passed-in EmployeeTimecardDto in place. The employee comes
 * from the Fluxor EmployeeState, which is loaded during initialization if its list is null. The
 * workplace is searched among that employee's workplaces. Clock-in, clock-out and break times are
 * stored as DateTimeOffset values carrying the workplace's UTC offset. Picker changes go through
 * private properties whose setters write straight into Timecard, so the form's Model always
 * reflects the inputs, and the inputs unlock in order: employee, then workplace, then dates, then
 * times and breaks. Breaks are listed in a table and added or changed through
 * EditEmployeeTimecardBreakDialog, while submission is handed to the parent's OnSubmitAsync
 * through SubmitFormButton.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using PRIVETEC.Shared.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

public class EmployeeTimecardForm : FluxorComponent
{
    /// <summary>
    /// SVG path markup passed as MudBlazor icon values: the refresh icon is the employee search
    /// adornment, and the edit and remove icons are the per-break row buttons.
    /// </summary>
    private const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    private const string EditIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>";
    private const string RemoveIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 13H5v-2h14v2z\"/>";
    /// <summary>
    /// Custom format for the break cells in the table: full weekday name, abbreviated month,
    /// two-digit day and four-digit year, then 12-hour time with seconds and the AM/PM designator,
    /// formatted with the current culture.
    /// </summary>
    private const string BreakDateFormat = "dddd, MMM dd, yyyy h:mm:ss tt";

    /// <summary>
    /// Backing fields for Employee and Workplace; assign through those properties, not these
    /// fields, so that Timecard is kept in step.
    /// </summary>
    private EmployeeDto? _employee;
    private WorkplaceDto? _workplace;

    [Inject]
    public IDialogService DialogService { get; set; } = null!;
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;

    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = null!;

    /// <summary>
    /// Read from the Fluxor store on every access; OnInitializedAsync treats a null list as not yet
    /// loaded.
    /// </summary>
    private List<EmployeeDto> Employees => EmployeeState.Value.Employees;
    /// <summary>
    /// The store's current selection, read once in OnInitializedAsync to preselect the employee.
    /// </summary>
    private EmployeeDto? SelectedEmployee => EmployeeState.Value.SelectedEmployee;

    private bool LoadingEmployees { get; set; }

    /// <summary>
    /// Setting the employee also writes its PublicId and the object itself into Timecard, and
    /// clearing the autocomplete sets both to null. The chosen workplace is not touched here.
    /// </summary>
    private EmployeeDto? Employee
    {
        get => _employee;
        set
        {
            _employee = value;
            Timecard.EmployeePId = value?.PublicId;
            Timecard.Employee = value;
        }
    }

    /// <summary>
    /// Setting the workplace writes it into Timecard, then re-stamps every existing time on the
    /// timecard with the workplace's offset. new DateTimeOffset(Ticks, offset) keeps the clock
    /// reading and swaps only the offset, so the instant moves: 09:00 at +00:00 becomes 09:00 at
    /// -05:00 for a workplace whose zone yields -05:00. A null workplace leaves all times
    /// unchanged. The DateTimeOffset constructor throws if the offset is not whole minutes or lies
    /// outside ±14 hours.
    /// </summary>
    private WorkplaceDto? Workplace
    {
        get => _workplace;
        set
        {
            _workplace = value;
            Timecard.WorkplacePId = value?.PublicId;
            Timecard.Workplace = value;
            
            if (Timecard.ClockIn is not null && value is not null)
            {
                Timecard.ClockIn = new DateTimeOffset(Timecard.ClockIn.Value.Ticks, value.Settings.DateTimeZone.UtcOffsetTimeSpan());
            }

            if (Timecard.ClockOut is not null && value is not null)
            {
                Timecard.ClockOut = new DateTimeOffset(Timecard.ClockOut.Value.Ticks, value.Settings.DateTimeZone.UtcOffsetTimeSpan());
            }

            // Breaks get the same treatment one by one, so after a workplace change they keep the
            // same clock readings as clock-in and clock-out.
            foreach (var timecardBreak in Timecard.TimecardBreaks)
            {
                if (timecardBreak.BreakStart is not null && value is not null)
                {
                    timecardBreak.BreakStart = new DateTimeOffset(timecardBreak.BreakStart.Value.Ticks, value.Settings.DateTimeZone.UtcOffsetTimeSpan());
                }

                if (timecardBreak.BreakEnd is not null && value is not null)
                {
                    timecardBreak.BreakEnd = new DateTimeOffset(timecardBreak.BreakEnd.Value.Ticks, value.Settings.DateTimeZone.UtcOffsetTimeSpan());
                }
            }
        }
    }
    /// <summary>
    /// Exposes the date part of Timecard.ClockIn to the date picker; the getter returns the
    /// calendar date in the value's own offset. The setter keeps the current time of day, or uses
    /// midnight when there is no clock-in yet. Picking a new date for a clock-in at 08:30:15
    /// therefore gives 08:30:15 on the new date, with milliseconds dropped. A null date clears the
    /// whole clock-in. Workplace is dereferenced with !, which is why the date picker stays
    /// disabled until a workplace is chosen.
    /// </summary>
    private DateTime? ClockInDate
    {
        get => Timecard.ClockIn?.Date;
        set => Timecard.ClockIn = value is null
            ? null : new DateTimeOffset(
            value.Value.Date.Year, value.Value.Date.Month, value.Value.Date.Day,
            ClockInTime?.Hours ?? 0, ClockInTime?.Minutes ?? 0, ClockInTime?.Seconds ?? 0,
            Workplace!.Settings.DateTimeZone.UtcOffsetTimeSpan());
    }
    /// <summary>
    /// Mirror of ClockInDate for Timecard.ClockOut, with the same time-of-day carry-over, null
    /// handling and dependence on Workplace.
    /// </summary>
    private DateTime? ClockOutDate
    {
        get => Timecard.ClockOut?.Date;
        set => Timecard.ClockOut = value is null
            ? null : new DateTimeOffset(
            value.Value.Date.Year, value.Value.Date.Month, value.Value.Date.Day,
            ClockOutTime?.Hours ?? 0, ClockOutTime?.Minutes ?? 0, ClockOutTime?.Seconds ?? 0,
            Workplace!.Settings.DateTimeZone.UtcOffsetTimeSpan());
    }

    /// <summary>
    /// Time-of-day half of Timecard.ClockIn. The setter rebuilds the value from ClockInDate plus
    /// the picked hours, minutes and seconds, in the workplace's offset. If either the time or the
    /// date is null, the whole clock-in becomes null, so clearing the time also clears the date.
    /// Only the Hours, Minutes and Seconds components are used, so any Days part of the TimeSpan is
    /// ignored.
    /// </summary>
    private TimeSpan? ClockInTime
    {
        get => Timecard.ClockIn?.TimeOfDay;
        set => Timecard.ClockIn = value is null || ClockInDate is null
            ? null : new DateTimeOffset(
                ClockInDate.Value.Date.Year, ClockInDate.Value.Date.Month, ClockInDate.Value.Date.Day,
                value.Value.Hours, value.Value.Minutes, value.Value.Seconds,
                Workplace!.Settings.DateTimeZone.UtcOffsetTimeSpan());
    }
    /// <summary>
    /// Same as ClockInTime, applied to Timecard.ClockOut and ClockOutDate.
    /// </summary>
    private TimeSpan? ClockOutTime
    {
        get => Timecard.ClockOut?.TimeOfDay;
        set => Timecard.ClockOut = value is null || ClockOutDate is null
            ? null : new DateTimeOffset(
                ClockOutDate.Value.Date.Year, ClockOutDate.Value.Date.Month, ClockOutDate.Value.Date.Day,
                value.Value.Hours, value.Value.Minutes, value.Value.Seconds,
                Workplace!.Settings.DateTimeZone.UtcOffsetTimeSpan());
    }

    /// <summary>
    /// Loads employees only when the store has no list yet, then preselects the store's
    /// SelectedEmployee. That assignment runs through the Employee setter, so Timecard.EmployeePId
    /// and Timecard.Employee are overwritten with it, or with null when nothing is selected.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (Employees is null)
        {
            await GetEmployees();
        }

        Employee = SelectedEmployee;

        await base.OnInitializedAsync();
    }

    /// <summary>
    ///     Gets the list of employees.
    /// </summary>
    private async Task GetEmployees()
    {
        // Disables the employee autocomplete, including its refresh adornment, while the query
        // runs.
        LoadingEmployees = true;

        var request = new GetAllEmployeesRequest();
        
        // The awaited result is not used; Employees is read from EmployeeState instead.
        await EmployeeQueries.GetAll(
            request);

        LoadingEmployees = false;
        // Re-renders so the autocomplete shows as enabled again and picks up the list now held in
        // EmployeeState.
        StateHasChanged();
    }

    /// <summary>
    /// Both search functions are async without await, so they complete synchronously. Workplaces
    /// are searched only among the chosen employee's Workplaces, which is why the workplace field
    /// is disabled until an employee is chosen.
    /// </summary>
    private async Task<IEnumerable<WorkplaceDto>> SearchWorkplaces(string searchString) =>
        WorkplaceSearch.Search(Employee?.Workplaces, searchString);
    private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string searchString) =>
        EmployeeSearch.Search(Employees, searchString);

    /// <summary>
    /// The new, empty break is added to Timecard before the dialog opens, so it already appears in
    /// the table while the dialog is shown. The Add Break button stays disabled until a workplace
    /// is chosen.
    /// </summary>
    private void AddBreak()
    {
        var timecardBreak = new EmployeeTimecardBreakDto();
        Timecard.TimecardBreaks.Add(timecardBreak);
        
        OpenEditDialog(timecardBreak, "Add Timecard Break", "Add Break");
    }

    private void EditBreak(EmployeeTimecardBreakDto timecardBreak)
    {
        OpenEditDialog(timecardBreak, "Edit Timecard Break", "Confirm Change");
    }

    /// <summary>
    /// The dialog receives the timecard, its workplace and the break object itself. It also gets
    /// StateHasChanged as RefreshCallingComponent, so it can re-render this form after the break
    /// changes. The title travels as a dialog parameter, so Show is given an empty title.
    /// </summary>
    private void OpenEditDialog(EmployeeTimecardBreakDto timecardBreak, string title, string submitButtonText)
    {
        DialogParameters<EditEmployeeTimecardBreakDialog> parameters = new()
        {
            { x => x.Timecard, Timecard },
            { x => x.Workplace, Timecard.Workplace },
            { x => x.TimecardBreak, timecardBreak },
            { x => x.RefreshCallingComponent, StateHasChanged },
            { x => x.Title, title },
            { x => x.SubmitButtonText, submitButtonText },
            { x => x.CancelButtonText, "Cancel" },
        };

        DialogService.Show<EditEmployeeTimecardBreakDialog>(string.Empty, parameters);
    }

    /// <summary>
    /// Removes this break object from the timecard; the EventCallback bound to this component
    /// re-renders the table afterward.
    /// </summary>
    private void RemoveBreak(EmployeeTimecardBreakDto timecardBreak)
    {
        Timecard.TimecardBreaks.Remove(timecardBreak);
    }

    /// <summary>
    /// Builds the markup in code. Sequence numbers are constant per call site, as Blazor's diffing
    /// requires, and must stay unique within each builder. The form validates through
    /// Timecard.Validator.ValidateValue. The submit button sits outside the form and is handed
    /// Timecard.ValidationResult and the parent's OnSubmitAsync.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", Timecard);
        builder.AddComponentParameter(2, "Validation", (Func<object, string, Task<IEnumerable<string>>>)Timecard.Validator.ValidateValue);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildFormContent);
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "mt-auto");
        builder.OpenComponent<SubmitFormButton>(6);
        builder.AddComponentParameter(7, "ValidationResult", Timecard.ValidationResult);
        builder.AddComponentParameter(8, "ButtonText", ButtonText);
        builder.AddComponentParameter(9, "OnSubmitAsync", OnSubmitAsync);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out three sections: general information, clock-in information and breaks. Each
    /// BuildSectionHeader call is wrapped in its own region because the helper numbers its frames
    /// from 0. A region gives those numbers a separate scope, so they do not clash with the 0 to 21
    /// used here.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenRegion(0);
        BuildSectionHeader(builder, "General Information");
        builder.CloseRegion();

        builder.OpenComponent<MudGrid>(1);
        builder.AddComponentParameter(2, "Class", "mb-12");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildGeneralInformation);
        builder.CloseComponent();

        builder.OpenRegion(4);
        BuildSectionHeader(builder, "Clock-in Information");
        builder.CloseRegion();

        builder.OpenComponent<MudGrid>(5);
        builder.AddComponentParameter(6, "Class", "mb-12");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildClockInformation);
        builder.CloseComponent();

        builder.OpenRegion(8);
        BuildSectionHeader(builder, "Breaks Information");
        builder.CloseRegion();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "mb-12");
        builder.OpenComponent<MudSimpleTable>(11);
        builder.AddComponentParameter(12, "Elevation", 0);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildBreaksTable);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(14);
        builder.AddComponentParameter(15, "Variant", Variant.Text);
        builder.AddComponentParameter(16, "Size", Size.Medium);
        builder.AddComponentParameter(17, "Color", Color.Info);
        builder.AddComponentParameter(18, "FullWidth", true);
        // Adding a break needs a workplace, because the dialog is given Timecard.Workplace.
        builder.AddComponentParameter(19, "Disabled", Workplace is null);
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddBreak));
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Add Break")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes a bold subtitle followed by a divider; callers wrap it in a region because its
    /// sequence numbers start at 0.
    /// </summary>
    private static void BuildSectionHeader(RenderTreeBuilder builder, string title)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "fw-bold");
        builder.AddComponentParameter(2, "Typo", Typo.subtitle1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(4);
        builder.AddComponentParameter(5, "Class", "mt-1 mb-4");
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes one MudText line inside a region opened at the caller's sequence number. One template
    /// can therefore call it several times with distinct sequences, while the inner numbers restart
    /// at 0.
    /// </summary>
    private static void BuildItemText(RenderTreeBuilder builder, int sequence, Typo typo, object? text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds two full-width rows: the employee autocomplete and the workplace autocomplete. Their
    /// sequences 0 and 3 only need to be distinct at this level, since each ChildContent lambda has
    /// its own builder.
    /// </summary>
    private void BuildGeneralInformation(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudAutocomplete<EmployeeDto>>(0);
            item.AddComponentParameter(1, "Label", "Search Employees");
            item.AddComponentParameter(2, "Immediate", true);
            // The cancellation token is ignored; the search runs over the already loaded employee
            // list, with at most 50 items shown.
            item.AddComponentParameter(3, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<EmployeeDto>>>)((value, token) => SearchEmployees(value)));
            item.AddComponentParameter(4, "ToStringFunc", (Func<EmployeeDto, string>)(e => e?.FullName ?? string.Empty));
            item.AddComponentParameter(5, "MaxItems", (int?)50);
            item.AddComponentParameter(6, "Margin", Margin.Dense);
            item.AddComponentParameter(7, "AnchorOrigin", Origin.BottomCenter);
            item.AddComponentParameter(8, "Variant", Variant.Outlined);
            item.AddComponentParameter(9, "SelectValueOnTab", true);
            item.AddComponentParameter(10, "TransformOrigin", Origin.BottomCenter);
            item.AddComponentParameter(11, "Adornment", Adornment.End);
            item.AddComponentParameter(12, "AdornmentColor", Color.Info);
            item.AddComponentParameter(13, "AdornmentIcon", RefreshIcon);
            // Clicking the adornment reloads the employee list through GetEmployees.
            item.AddComponentParameter(14, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, GetEmployees));
            item.AddComponentParameter(15, "Disabled", LoadingEmployees);
            item.AddComponentParameter(16, "Clearable", true);
            item.AddComponentParameter(17, "Value", Employee);
            // Selecting or clearing goes through the Employee setter, which updates Timecard.
            item.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<EmployeeDto>(this, value => Employee = value));
            item.AddAttribute(19, "ItemTemplate", (RenderFragment<EmployeeDto>)(context => template =>
            {
                // Each suggestion shows the name, then email and public id in smaller text; the
                // distinct sequences 0 to 2 keep the three regions apart.
                BuildItemText(template, 0, Typo.body1, context?.FullName);
                BuildItemText(template, 1, Typo.body2, context?.Email);
                BuildItemText(template, 2, Typo.body2, context?.PublicId);
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(3);
        builder.AddComponentParameter(4, "xs", 12);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudAutocomplete<WorkplaceDto>>(0);
            item.AddComponentParameter(1, "Label", "Search Workplaces");
            item.AddComponentParameter(2, "Immediate", true);
            item.AddComponentParameter(3, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<WorkplaceDto>>>)((value, token) => SearchWorkplaces(value)));
            item.AddComponentParameter(4, "ToStringFunc", (Func<WorkplaceDto, string>)(e => e?.Name ?? string.Empty));
            item.AddComponentParameter(5, "MaxItems", (int?)50);
            item.AddComponentParameter(6, "Margin", Margin.Dense);
            item.AddComponentParameter(7, "AnchorOrigin", Origin.BottomCenter);
            item.AddComponentParameter(8, "Variant", Variant.Outlined);
            item.AddComponentParameter(9, "SelectValueOnTab", true);
            item.AddComponentParameter(10, "TransformOrigin", Origin.BottomCenter);
            item.AddComponentParameter(11, "Clearable", true);
            // Workplaces come from the chosen employee, so this field stays disabled until one is
            // chosen.
            item.AddComponentParameter(12, "Disabled", Employee is null);
            item.AddComponentParameter(13, "Value", Workplace);
            // Goes through the Workplace setter, which also re-stamps every time on the timecard
            // with the new workplace's offset.
            item.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<WorkplaceDto>(this, value => Workplace = value));
            item.AddAttribute(15, "ItemTemplate", (RenderFragment<WorkplaceDto>)(context => template =>
            {
                template.OpenComponent<MudText>(0);
                template.AddComponentParameter(1, "Typo", Typo.body1);
                template.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddContent(0, context?.Name);
                    content.AddContent(1, " (");
                    // ?? binds tighter than the conditional operator, so this reads
                    // (context?.Active ?? false) ? "Active" : "Inactive". A null context or an
                    // inactive workplace shows Inactive.
                    content.AddContent(2, context?.Active ?? false ? "Active" : "Inactive");
                    content.AddContent(3, ")");
                }));
                template.CloseComponent();

                // Sequences 3 and 4 follow the 0 to 2 used by the MudText above in the same
                // template builder. A null context gives null text, and a non-null context needs a
                // non-null Address.
                BuildItemText(template, 3, Typo.body2, context?.Address.AddressLine1);
                BuildItemText(template, 4, Typo.body2, context?.Address.AddressLine2);
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Places the clock-in date and time side by side from the small breakpoint up, then the
    /// clock-in note, then the same three inputs for clock-out.
    /// </summary>
    private void BuildClockInformation(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "sm", 6);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudDatePicker>(0);
            item.AddComponentParameter(1, "Label", "Clock-in Date");
            item.AddComponentParameter(2, "DateFormat", "MMM dd, yyyy");
            item.AddComponentParameter(3, "PickerVariant", PickerVariant.Inline);
            item.AddComponentParameter(4, "Variant", Variant.Outlined);
            item.AddComponentParameter(5, "Margin", Margin.Dense);
            item.AddComponentParameter(6, "Required", true);
            // Disabled without a workplace, because the ClockInDate setter dereferences Workplace.
            item.AddComponentParameter(7, "Disabled", Workplace is null);
            item.AddComponentParameter(8, "Date", ClockInDate);
            item.AddComponentParameter(9, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => ClockInDate = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(4);
        builder.AddComponentParameter(5, "sm", 6);
        builder.AddComponentParameter(6, "xs", 12);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudTimePicker>(0);
            item.AddComponentParameter(1, "Label", "Clock-in Time");
            item.AddComponentParameter(2, "AmPm", true);
            item.AddComponentParameter(3, "TimeFormat", "h:mm tt");
            item.AddComponentParameter(4, "PickerVariant", PickerVariant.Inline);
            item.AddComponentParameter(5, "Variant", Variant.Outlined);
            item.AddComponentParameter(6, "Margin", Margin.Dense);
            item.AddComponentParameter(7, "Required", true);
            // Also needs a date, because ClockInTime's setter clears the clock-in when ClockInDate
            // is null.
            item.AddComponentParameter(8, "Disabled", Workplace is null || ClockInDate is null);
            item.AddComponentParameter(9, "Time", ClockInTime);
            item.AddComponentParameter(10, "TimeChanged", EventCallback.Factory.Create<TimeSpan?>(this, value => ClockInTime = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(8);
        builder.AddComponentParameter(9, "xs", 12);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudTextField<string>>(0);
            item.AddComponentParameter(1, "Label", "Clock-in Note");
            item.AddComponentParameter(2, "Immediate", true);
            item.AddComponentParameter(3, "Variant", Variant.Outlined);
            item.AddComponentParameter(4, "Margin", Margin.Dense);
            item.AddComponentParameter(5, "Lines", 5);
            // Notes are bound straight to Timecard with no conversion.
            item.AddComponentParameter(6, "Value", Timecard.ClockInNote);
            item.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Timecard.ClockInNote = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(11);
        builder.AddComponentParameter(12, "sm", 6);
        builder.AddComponentParameter(13, "xs", 12);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudDatePicker>(0);
            item.AddComponentParameter(1, "Label", "Clock-out Date");
            item.AddComponentParameter(2, "DateFormat", "MMM dd, yyyy");
            item.AddComponentParameter(3, "PickerVariant", PickerVariant.Inline);
            item.AddComponentParameter(4, "Variant", Variant.Outlined);
            item.AddComponentParameter(5, "Margin", Margin.Dense);
            item.AddComponentParameter(6, "Required", true);
            item.AddComponentParameter(7, "Disabled", Workplace is null);
            item.AddComponentParameter(8, "Date", ClockOutDate);
            item.AddComponentParameter(9, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => ClockOutDate = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(15);
        builder.AddComponentParameter(16, "sm", 6);
        builder.AddComponentParameter(17, "xs", 12);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudTimePicker>(0);
            item.AddComponentParameter(1, "Label", "Clock-out Time");
            item.AddComponentParameter(2, "AmPm", true);
            item.AddComponentParameter(3, "TimeFormat", "h:mm tt");
            item.AddComponentParameter(4, "PickerVariant", PickerVariant.Inline);
            item.AddComponentParameter(5, "Variant", Variant.Outlined);
            item.AddComponentParameter(6, "Margin", Margin.Dense);
            item.AddComponentParameter(7, "Required", true);
            // Same rule as for clock-in: the time is enabled only once both a workplace and a
            // clock-out date exist.
            item.AddComponentParameter(8, "Disabled", Workplace is null || ClockOutDate is null);
            item.AddComponentParameter(9, "Time", ClockOutTime);
            item.AddComponentParameter(10, "TimeChanged", EventCallback.Factory.Create<TimeSpan?>(this, value => ClockOutTime = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(19);
        builder.AddComponentParameter(20, "xs", 12);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudTextField<string>>(0);
            item.AddComponentParameter(1, "Label", "Clock-out Note");
            item.AddComponentParameter(2, "Immediate", true);
            item.AddComponentParameter(3, "Variant", Variant.Outlined);
            item.AddComponentParameter(4, "Margin", Margin.Dense);
            item.AddComponentParameter(5, "Lines", 5);
            item.AddComponentParameter(6, "Value", Timecard.ClockOutNote);
            item.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Timecard.ClockOutNote = value));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes one table row per break, reusing the same sequence numbers on each pass of the loop.
    /// Each button lambda captures that iteration's timecardBreak, so edit and remove act on their
    /// own row. A missing start or end renders as an empty cell.
    /// </summary>
    private void BuildBreaksTable(RenderTreeBuilder builder)
    {
        // The fourth header cell is empty and sits above the edit and remove buttons.
        builder.AddMarkupContent(0, "<thead><tr><th>Type</th><th>Break Start</th><th>Break End</th><th></th></tr></thead>");
        builder.OpenElement(1, "tbody");

        foreach (var timecardBreak in Timecard.TimecardBreaks)
        {
            builder.OpenElement(2, "tr");

            builder.OpenElement(3, "td");
            builder.AddContent(4, timecardBreak.Type.Description());
            builder.CloseElement();

            builder.OpenElement(5, "td");
            builder.AddContent(6, timecardBreak.BreakStart?.ToString(BreakDateFormat));
            builder.CloseElement();

            builder.OpenElement(7, "td");
            builder.AddContent(8, timecardBreak.BreakEnd?.ToString(BreakDateFormat));
            builder.CloseElement();

            builder.OpenElement(9, "td");
            builder.AddAttribute(10, "class", "d-flex justify-end gap-3");

            builder.OpenComponent<MudIconButton>(11);
            builder.AddComponentParameter(12, "Icon", EditIcon);
            builder.AddComponentParameter(13, "Color", Color.Info);
            builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditBreak(timecardBreak)));
            builder.CloseComponent();

            builder.OpenComponent<MudIconButton>(15);
            builder.AddComponentParameter(16, "Icon", RemoveIcon);
            builder.AddComponentParameter(17, "Color", Color.Error);
            builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveBreak(timecardBreak)));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
