/*
 * Renders a form for requesting a change to an employee timecard: a workplace autocomplete,
 * separate date and time pickers for clock-in and clock-out, and a reason field, followed by
 * cancel and submit buttons. Every edit is written straight into the ChangeRequest parameter
 * through private properties, so the parent owns the state and sees each change as it happens. The
 * date and time properties split each DateTimeOffset into a day and a time of day read in the
 * timecard's workplace offset, and rebuild the value when either half changes. Validation uses the
 * request's own validator, and submitting and cancelling are handed to the parent's callbacks.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

/// <summary>
/// Builds its markup in code in BuildRenderTree and keeps no state beyond its parameters, so each
/// render reads the current values back out of ChangeRequest.
/// </summary>
public class EmployeeTimecardChangeRequestForm : ComponentBase
{
    /// <summary>
    /// Supplies WorkplaceOffset, the offset in which every date and time picker reads and writes
    /// its value.
    /// </summary>
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    
    /// <summary>
    /// Mutated in place by every field, and also used as the MudForm model; it provides the
    /// Validator that checks fields and the ValidationResult passed to the submit button.
    /// </summary>
    [Parameter, EditorRequired]
    public AddEmployeeTimecardChangeRequest ChangeRequest { get; set; } = null!;

    /// <summary>
    /// Serves both as the search source for the autocomplete and as the lookup table that turns the
    /// stored workplace id back into an object.
    /// </summary>
    [Parameter, EditorRequired]
    public List<WorkplaceDto> Workplaces { get; set; } = null!;

    /// <summary>
    /// Passed on unchanged to SubmitFormButton, together with the request's ValidationResult.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    /// <summary>
    /// Wrapped in an EventCallback for the cancel button; the form itself does not reset
    /// ChangeRequest when it is called.
    /// </summary>
    [Parameter, EditorRequired]
    public Action OnCancel { get; set; } = null!;

    [Parameter, EditorRequired] 
    public string SubmitText { get; set; } = null!;

    [Parameter, EditorRequired] 
    public string CancelText { get; set; } = null!;
    
    /// <summary>
    /// Exposes the selection as an object even though the request stores only its public id. The
    /// getter returns the first list entry whose PublicId matches, so an id that is not in
    /// Workplaces shows as no selection. Clearing the autocomplete passes null, which sets the id
    /// to null.
    /// </summary>
    private WorkplaceDto? Workplace
    {
        get => Workplaces.FirstOrDefault(x => x.PublicId == ChangeRequest.NewWorkplacePId);
        set => ChangeRequest.NewWorkplacePId = value?.PublicId;
    }

    /// <summary>
    /// The getter converts the stored clock-in to the workplace offset before taking the date. For
    /// example, 02:00 +00:00 in a workplace at -05:00 becomes 21:00 on the previous day, so the
    /// picker shows that previous day.
    /// </summary>
    private DateTime? ClockInDate
    {
        get => ChangeRequest.NewClockIn?.ToOffset(Timecard.WorkplaceOffset).Date;
        // A null date leaves the clock-in unchanged rather than clearing it. A new date keeps the
        // current time of day, or midnight if none is set. The day and time are read in the
        // workplace offset and the result is converted back to the stored offset, so changing the
        // day never shifts the time by an offset difference. The workplace offset is kept only
        // when no clock-in exists yet.
        set => ChangeRequest.NewClockIn = value is null
            ? ChangeRequest.NewClockIn
            : new DateTimeOffset(
                value.Value.Date.Year, 
                value.Value.Date.Month,
                value.Value.Date.Day,
                ClockInTime?.Hours ?? 0, 
                ClockInTime?.Minutes ?? 0, 
                ClockInTime?.Seconds ?? 0, 
                Timecard.WorkplaceOffset).ToOffset(ChangeRequest.NewClockIn?.Offset ?? Timecard.WorkplaceOffset);
    }

    /// <summary>
    /// The getter follows the same conversion as ClockInDate. Unlike the clock-in setter, a null
    /// date here sets NewClockOut to null, which clears both the day and the time. A new date keeps
    /// the current clock-out time of day, or midnight if none is set. It is built in the workplace
    /// offset and then converted to the stored offset, or left in the workplace offset when no
    /// clock-out exists yet.
    /// </summary>
    private DateTime? ClockOutDate
    {
        get => ChangeRequest.NewClockOut?.ToOffset(Timecard.WorkplaceOffset).Date;
        set => ChangeRequest.NewClockOut = value is null 
            ? value
            : new DateTimeOffset(
                value.Value.Date.Year, 
                value.Value.Date.Month,
                value.Value.Date.Day,
                ClockOutTime?.Hours ?? 0, 
                ClockOutTime?.Minutes ?? 0, 
                ClockOutTime?.Seconds ?? 0, 
                Timecard.WorkplaceOffset).ToOffset(ChangeRequest.NewClockOut?.Offset ?? Timecard.WorkplaceOffset);
    }

    /// <summary>
    /// The getter reads the time of day in the workplace offset. For example, a clock-in stored as
    /// 14:30 +00:00 in a workplace at +02:00 shows as 16:30.
    /// </summary>
    private TimeSpan? ClockInTime
    {
        get => ChangeRequest.NewClockIn?.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        // A time can be applied only once a date exists. Otherwise, and also when the time is
        // null, the clock-in keeps its current value. The date comes from ClockInDate, which is in
        // the workplace offset, so the value is built in the workplace offset and then converted
        // to the stored offset.
        set => ChangeRequest.NewClockIn = 
            value is not null && ClockInDate is not null 
                ? new DateTimeOffset(
                    ClockInDate.Value.Date.Year,
                    ClockInDate.Value.Date.Month,
                    ClockInDate.Value.Date.Day,
                    value.Value.Hours, 
                    value.Value.Minutes,
                    value.Value.Seconds, 
                    Timecard.WorkplaceOffset).ToOffset(ChangeRequest.NewClockIn?.Offset ?? Timecard.WorkplaceOffset)
                : ChangeRequest.NewClockIn;
    }

    /// <summary>
    /// The setter rebuilds the clock-out from ClockOutDate plus the picked time, but if either the
    /// time or the date is null it sets NewClockOut to null. For example, with a workplace offset
    /// of -05:00 and a stored offset of +00:00, picking 17:45 gives 22:45 +00:00, which is still
    /// 17:45 on the workplace day.
    /// </summary>
    private TimeSpan? ClockOutTime
    {
        get => ChangeRequest.NewClockOut?.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        set => ChangeRequest.NewClockOut = 
            value is not null && ClockOutDate is not null
                ? new DateTimeOffset(
                    ClockOutDate.Value.Date.Year, 
                    ClockOutDate.Value.Date.Month, 
                    ClockOutDate.Value.Date.Day, 
                    value.Value.Hours,
                    value.Value.Minutes,
                    value.Value.Seconds, 
                    Timecard.WorkplaceOffset).ToOffset(ChangeRequest.NewClockOut?.Offset ?? Timecard.WorkplaceOffset)
                : null;
    }

    /// <summary>
    /// Hands the filtering to WorkplaceSearch.Search over the whole Workplaces list. The body runs
    /// synchronously, so the returned task is already complete.
    /// </summary>
    private async Task<IEnumerable<WorkplaceDto>> SearchWorkplaces(string? searchString) 
        => WorkplaceSearch.Search(Workplaces, searchString);

    /// <summary>
    /// The tree has two siblings: the MudForm with its grid of fields, then a row of buttons
    /// outside the form. Each nested RenderFragment lambda reads the properties each time it
    /// renders, and each Changed callback writes back through those same properties. The sequence
    /// numbers are constants for each call site, which lets the renderer match nodes between
    /// renders, so they must stay constant and unique when fields are added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", ChangeRequest);
        // The delegate takes the model object and a property name, which matches ValidateValue on
        // the request's validator, so each field is checked against ChangeRequest.
        builder.AddComponentParameter(2, "Validation",
            (Func<object, string, Task<IEnumerable<string>>>)ChangeRequest.Validator.ValidateValue);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(formBuilder =>
        {
            formBuilder.OpenComponent<MudGrid>(4);
            formBuilder.AddComponentParameter(5, "Class", "mb-12");
            formBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(7);
                gridBuilder.AddComponentParameter(8, "xs", 12);
                gridBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudAutocomplete<WorkplaceDto>>(10);
                    itemBuilder.AddComponentParameter(11, "Label", "Search Workplaces");
                    itemBuilder.AddComponentParameter(12, "Immediate", true);
                    // The cancellation token is not passed on, because the search is an in-memory
                    // filter.
                    itemBuilder.AddComponentParameter(13, "SearchFunc",
                        new Func<string, CancellationToken, Task<IEnumerable<WorkplaceDto>>>((value, token) => SearchWorkplaces(value)));
                    // Shows the selected workplace's name in the input, and an empty string when
                    // nothing is selected.
                    itemBuilder.AddComponentParameter(14, "ToStringFunc",
                        new Func<WorkplaceDto, string>(e => e?.Name ?? string.Empty));
                    // Limits the dropdown to at most 50 matches, however many workplaces match.
                    itemBuilder.AddComponentParameter(15, "MaxItems", (int?)50);
                    itemBuilder.AddComponentParameter(16, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(17, "AnchorOrigin", Origin.BottomCenter);
                    itemBuilder.AddComponentParameter(18, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(19, "SelectValueOnTab", true);
                    itemBuilder.AddComponentParameter(20, "TransformOrigin", Origin.BottomCenter);
                    itemBuilder.AddComponentParameter(21, "Clearable", true);
                    // Bound through Workplace, so the displayed selection always follows
                    // NewWorkplacePId, including changes the parent makes to the request.
                    itemBuilder.AddComponentParameter(22, "Value", Workplace);
                    itemBuilder.AddComponentParameter(23, "ValueChanged",
                        EventCallback.Factory.Create<WorkplaceDto>(this, value => Workplace = value));
                    // Each option shows the name with an Active or Inactive tag, then the two
                    // address lines on separate body2 lines. A null item shows as Inactive with no
                    // name.
                    itemBuilder.AddAttribute(24, "ItemTemplate", (RenderFragment<WorkplaceDto>)(context => templateBuilder =>
                    {
                        templateBuilder.OpenComponent<MudText>(25);
                        templateBuilder.AddComponentParameter(26, "Typo", Typo.body1);
                        templateBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(28, context?.Name);
                            textBuilder.AddContent(29, " (");
                            textBuilder.AddContent(30, (context?.Active ?? false) ? "Active" : "Inactive");
                            textBuilder.AddContent(31, ")");
                        }));
                        templateBuilder.CloseComponent();

                        templateBuilder.OpenComponent<MudText>(33);
                        templateBuilder.AddComponentParameter(34, "Typo", Typo.body2);
                        templateBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(36, context?.Address.AddressLine1);
                        }));
                        templateBuilder.CloseComponent();

                        templateBuilder.OpenComponent<MudText>(38);
                        templateBuilder.AddComponentParameter(39, "Typo", Typo.body2);
                        templateBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(41, context?.Address.AddressLine2);
                        }));
                        templateBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(43);
                gridBuilder.AddComponentParameter(44, "sm", 6);
                gridBuilder.AddComponentParameter(45, "xs", 12);
                gridBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudDatePicker>(47);
                    itemBuilder.AddComponentParameter(48, "Label", "Clock-in Date");
                    itemBuilder.AddComponentParameter(49, "DateFormat", "MMM dd, yyyy");
                    itemBuilder.AddComponentParameter(50, "PickerVariant", PickerVariant.Inline);
                    itemBuilder.AddComponentParameter(51, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(52, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(53, "Required", true);
                    // The date is read through the workplace-offset getter, so the picker's
                    // DateTime has no offset of its own. The setter reads it in the workplace
                    // offset and converts the result to the stored offset.
                    itemBuilder.AddComponentParameter(54, "Date", ClockInDate);
                    // Picking a date enables the clock-in time picker on the next render, because
                    // that picker's Disabled flag is computed from ClockInDate.
                    itemBuilder.AddComponentParameter(55, "DateChanged",
                        EventCallback.Factory.Create<DateTime?>(this, value => ClockInDate = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(57);
                gridBuilder.AddComponentParameter(58, "sm", 6);
                gridBuilder.AddComponentParameter(59, "xs", 12);
                gridBuilder.AddAttribute(60, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudTimePicker>(61);
                    itemBuilder.AddComponentParameter(62, "Label", "Clock-in Time");
                    itemBuilder.AddComponentParameter(63, "AmPm", true);
                    itemBuilder.AddComponentParameter(64, "TimeFormat", "h:mm tt");
                    itemBuilder.AddComponentParameter(65, "PickerVariant", PickerVariant.Inline);
                    itemBuilder.AddComponentParameter(66, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(67, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(68, "Required", true);
                    // The time setter leaves the clock-in unchanged when there is no date, so the
                    // picker stays disabled until a clock-in date exists and input cannot be lost
                    // silently.
                    itemBuilder.AddComponentParameter(69, "Disabled", !ClockInDate.HasValue);
                    itemBuilder.AddComponentParameter(70, "Time", ClockInTime);
                    itemBuilder.AddComponentParameter(71, "TimeChanged",
                        EventCallback.Factory.Create<TimeSpan?>(this, value => ClockInTime = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(73);
                gridBuilder.AddComponentParameter(74, "sm", 6);
                gridBuilder.AddComponentParameter(75, "xs", 12);
                gridBuilder.AddAttribute(76, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudDatePicker>(77);
                    itemBuilder.AddComponentParameter(78, "Label", "Clock-out Date");
                    itemBuilder.AddComponentParameter(79, "DateFormat", "MMM dd, yyyy");
                    itemBuilder.AddComponentParameter(80, "PickerVariant", PickerVariant.Inline);
                    itemBuilder.AddComponentParameter(81, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(82, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(83, "Required", true);
                    // Clearing this date sets NewClockOut to null, which also empties the
                    // clock-out time and disables its picker.
                    itemBuilder.AddComponentParameter(84, "Date", ClockOutDate);
                    itemBuilder.AddComponentParameter(85, "DateChanged",
                        EventCallback.Factory.Create<DateTime?>(this, value => ClockOutDate = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(87);
                gridBuilder.AddComponentParameter(88, "sm", 6);
                gridBuilder.AddComponentParameter(89, "xs", 12);
                gridBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudTimePicker>(91);
                    itemBuilder.AddComponentParameter(92, "Label", "Clock-out Time");
                    itemBuilder.AddComponentParameter(93, "AmPm", true);
                    itemBuilder.AddComponentParameter(94, "TimeFormat", "h:mm tt");
                    itemBuilder.AddComponentParameter(95, "PickerVariant", PickerVariant.Inline);
                    itemBuilder.AddComponentParameter(96, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(97, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(98, "Required", true);
                    // Same rule as the clock-in time: there is nothing to attach a time to until a
                    // clock-out date exists, because the setter needs ClockOutDate.
                    itemBuilder.AddComponentParameter(99, "Disabled", !ClockOutDate.HasValue);
                    itemBuilder.AddComponentParameter(100, "Time", ClockOutTime);
                    // Clearing this time, or setting one with no date, sets NewClockOut to null
                    // through the ClockOutTime setter.
                    itemBuilder.AddComponentParameter(101, "TimeChanged",
                        EventCallback.Factory.Create<TimeSpan?>(this, value => ClockOutTime = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(103);
                gridBuilder.AddComponentParameter(104, "xs", 12);
                gridBuilder.AddAttribute(105, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudTextField<string>>(106);
                    itemBuilder.AddComponentParameter(107, "Label", "Change Reason");
                    itemBuilder.AddComponentParameter(108, "Required", true);
                    itemBuilder.AddComponentParameter(109, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(110, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(111, "Lines", 5);
                    // The reason is bound directly to the request with no conversion; an empty
                    // value is still written back and left to the validator.
                    itemBuilder.AddComponentParameter(112, "Value", ChangeRequest.ModifiedReason);
                    itemBuilder.AddComponentParameter(113, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, value => ChangeRequest.ModifiedReason = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // The buttons sit outside MudForm, so they take no part in its field validation. The
        // submit button instead relies on the ValidationResult it is given.
        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "d-flex gap-3 mt-auto");

        builder.OpenComponent<MudButton>(117);
        builder.AddComponentParameter(118, "Variant", Variant.Outlined);
        builder.AddComponentParameter(119, "Color", Color.Error);
        // EventCallback.Factory binds the plain Action to this component, so the component
        // re-renders after the parent's cancel handler runs.
        builder.AddComponentParameter(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
        builder.AddAttribute(121, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
            buttonBuilder.AddContent(122, CancelText);
        }));
        builder.CloseComponent();

        builder.OpenComponent<SubmitFormButton>(124);
        // Reads the request's current ValidationResult on each render, so the button reflects the
        // latest validation state alongside the parent's submit callback.
        builder.AddComponentParameter(125, "ValidationResult", ChangeRequest.ValidationResult);
        builder.AddComponentParameter(126, "ButtonText", SubmitText);
        builder.AddComponentParameter(127, "OnSubmitAsync", OnSubmitAsync);
        builder.CloseComponent();

        builder.CloseElement();
    }
}
