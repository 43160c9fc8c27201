/*
 * Renders an edit form for one timecard break: a break-type select, date and time pickers for the
 * start and the end, and two note fields, followed by a cancel button and a submit button. The
 * pickers never hold their own values; paired private properties split TimecardBreak.BreakStart
 * and BreakEnd into a local date and a time of day in Timecard.WorkplaceOffset, and join them
 * again on every change. The form validates through the break DTO's own Validator, and the submit
 * button gets that DTO's ValidationResult with the caller's OnSubmitAsync. Date pickers are
 * disabled while Workplace is null, and each time picker also stays disabled until its date is
 * set.
 */
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

public class EmployeeTimecardBreakForm : ComponentBase
{
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public EmployeeTimecardBreakDto TimecardBreak { get; set; } = null!;

    [Parameter, EditorRequired]
    public WorkplaceDto? Workplace { get; set; }

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnCancel { get; set; } = null!;

    [Parameter, EditorRequired]
    public string SubmitText { get; set; } = null!;

    [Parameter, EditorRequired]
    public string CancelText { get; set; } = null!;

    /// <summary>
    /// Converts to the workplace offset before taking the date, so the calendar day is the local
    /// one: a start of 23:30 at +00:00 with a workplace offset of +02:00 reads as the next day, and
    /// BreakStartTime reads 01:30.
    /// </summary>
    private DateTime? BreakStartDate
    {
        get
        {
            var dt = TimecardBreak.BreakStart;
            return dt is null
                ? null
                : dt.Value.ToOffset(Timecard.WorkplaceOffset).Date;
        }
        // Keeps the time already stored, because BreakStartTime still reads the old BreakStart
        // while the new value is built; with no time yet the start becomes local midnight. Setting
        // null clears the whole start, time included.
        set => TimecardBreak.BreakStart = value is null
            ? null
            : new DateTimeOffset(value.Value.Date.Year, value.Value.Date.Month, value.Value.Date.Day,
                BreakStartTime?.Hours ?? 0, BreakStartTime?.Minutes ?? 0, BreakStartTime?.Seconds ?? 0,
                Timecard.WorkplaceOffset);
    }

    /// <summary>
    /// Same local-day view as BreakStartDate, applied to BreakEnd.
    /// </summary>
    private DateTime? BreakEndDate
    {
        get
        {
            var dt = TimecardBreak.BreakEnd;
            return dt is null ? null : dt.Value.ToOffset(Timecard.WorkplaceOffset).Date;
        }
        // Keeps the stored end time, or uses midnight if there is none, and clears the whole end
        // on null.
        set => TimecardBreak.BreakEnd = value is null
            ? null
            : new DateTimeOffset(value.Value.Date.Year, value.Value.Date.Month, value.Value.Date.Day,
                BreakEndTime?.Hours ?? 0, BreakEndTime?.Minutes ?? 0, BreakEndTime?.Seconds ?? 0,
                Timecard.WorkplaceOffset);
    }

    /// <summary>
    /// Time of day in the workplace offset, taken from the same BreakStart value that
    /// BreakStartDate splits.
    /// </summary>
    private TimeSpan? BreakStartTime
    {
        get
        {
            var dt = TimecardBreak.BreakStart;
            return dt is null
                ? null
                : dt.Value.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        }
        // A time cannot exist without a date, so while BreakStartDate is null the start stays
        // null. Only hours, minutes and seconds are kept; any fraction of a second is dropped.
        set => TimecardBreak.BreakStart = value is null || BreakStartDate is null
            ? null
            : new DateTimeOffset(BreakStartDate.Value.Date.Year, BreakStartDate.Value.Date.Month,
                BreakStartDate.Value.Date.Day, value.Value.Hours, value.Value.Minutes,
                value.Value.Seconds, Timecard.WorkplaceOffset);
    }

    /// <summary>
    /// Time of day of BreakEnd in the workplace offset.
    /// </summary>
    private TimeSpan? BreakEndTime
    {
        get
        {
            var dt = TimecardBreak.BreakEnd;
            return dt is null
                ? null
                : dt.Value.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        }
        // As with the start time, a time with no end date leaves BreakEnd null, and fractions of a
        // second are dropped.
        set => TimecardBreak.BreakEnd = value is null || BreakEndDate is null
            ? null
            : new DateTimeOffset(BreakEndDate.Value.Date.Year, BreakEndDate.Value.Date.Month,
                BreakEndDate.Value.Date.Day, value.Value.Hours, value.Value.Minutes, value.Value.Seconds,
                Timecard.WorkplaceOffset);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", TimecardBreak);
        // The cast fixes the method group to a concrete delegate type, since the parameter value
        // is passed untyped as object.
        builder.AddComponentParameter(2, "Validation",
            (Func<object, string, Task<IEnumerable<string>>>)TimecardBreak.Validator.ValidateValue);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderGrid);
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex gap-3 mt-auto");

        builder.OpenComponent<MudButton>(6);
        builder.AddComponentParameter(7, "Variant", Variant.Outlined);
        builder.AddComponentParameter(8, "Color", Color.Error);
        // Wrapping OnCancel with this as the receiver makes the component render again once the
        // cancel action has run.
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
        builder.AddComponentParameter(10, "ChildContent",
            (RenderFragment)(content => content.AddContent(0, CancelText)));
        builder.CloseComponent();

        builder.OpenComponent<SubmitFormButton>(11);
        // ValidationResult is read when the form renders, so the button gets the value current as
        // of the latest render.
        builder.AddComponentParameter(12, "ValidationResult", TimecardBreak.ValidationResult);
        builder.AddComponentParameter(13, "ButtonText", SubmitText);
        builder.AddComponentParameter(14, "OnSubmitAsync", OnSubmitAsync);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-12");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderGridItems);
        builder.CloseComponent();
    }

    /// <summary>
    /// The time pickers' disabled state comes from the date as it stands at render time; picking a
    /// date fires an EventCallback, which renders again and enables the matching time picker.
    /// </summary>
    private void RenderGridItems(RenderTreeBuilder builder)
    {
        RenderItem(builder, 0, null, RenderBreakTypeSelect);
        RenderItem(builder, 1, 6,
            DatePicker("Break-start Date", BreakStartDate, value => BreakStartDate = value));
        RenderItem(builder, 2, 6,
            TimePicker("Break-start Time", BreakStartTime, BreakStartDate is null, value => BreakStartTime = value));
        RenderItem(builder, 3, null,
            NoteField("Break-start Note", TimecardBreak.BreakStartNote, value => TimecardBreak.BreakStartNote = value));
        RenderItem(builder, 4, 6,
            DatePicker("Break-end Date", BreakEndDate, value => BreakEndDate = value));
        RenderItem(builder, 5, 6,
            TimePicker("Break-end Time", BreakEndTime, BreakEndDate is null, value => BreakEndTime = value));
        RenderItem(builder, 6, null,
            NoteField("Break-end Note", TimecardBreak.BreakEndNote, value => TimecardBreak.BreakEndNote = value));
    }

    /// <summary>
    /// Each item gets its own region, so the fragments that reuse the same sequence numbers do not
    /// clash. A null sm leaves the item at full width on every screen size through xs 12; sm 6
    /// splits date and time into two columns from the small breakpoint up.
    /// </summary>
    private static void RenderItem(RenderTreeBuilder builder, int region, int? sm, RenderFragment content)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudItem>(0);
        if (sm is not null)
        {
            builder.AddComponentParameter(1, "sm", sm.Value);
        }
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The current Type is passed as Value, and ValueChanged writes the choice straight back into
    /// the DTO.
    /// </summary>
    private void RenderBreakTypeSelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<TimecardBreakType>>(0);
        builder.AddComponentParameter(1, "Label", "Break Type");
        builder.AddComponentParameter(2, "Required", true);
        builder.AddComponentParameter(3, "Variant", Variant.Outlined);
        builder.AddComponentParameter(4, "Margin", Margin.Dense);
        builder.AddComponentParameter(5, "Value", TimecardBreak.Type);
        builder.AddComponentParameter(6, "ValueChanged",
            EventCallback.Factory.Create<TimecardBreakType>(this, value => TimecardBreak.Type = value));
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(options =>
        {
            // One option per enum member, in order of its underlying value, labelled by the
            // Description extension rather than the member name.
            foreach (var type in Enum.GetValues<TimecardBreakType>())
            {
                options.OpenComponent<MudSelectItem<TimecardBreakType>>(0);
                options.AddComponentParameter(1, "Value", type);
                options.AddComponentParameter(2, "ChildContent",
                    (RenderFragment)(text => text.AddContent(0, type.Description())));
                options.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The date passed in is captured when the fragment is built; the shown value only updates once
    /// DateChanged has run setDate and the component renders again.
    /// </summary>
    private RenderFragment DatePicker(string label, DateTime? date, Action<DateTime?> setDate) => builder =>
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "DateFormat", "MMM dd, yyyy");
        builder.AddComponentParameter(3, "PickerVariant", PickerVariant.Inline);
        builder.AddComponentParameter(4, "Variant", Variant.Outlined);
        builder.AddComponentParameter(5, "Margin", Margin.Dense);
        builder.AddComponentParameter(6, "Required", true);
        // Date pickers are locked until a workplace is given, because the Date and Time properties
        // convert through Timecard.WorkplaceOffset.
        builder.AddComponentParameter(7, "Disabled", Workplace is null);
        builder.AddComponentParameter(8, "Date", date);
        builder.AddComponentParameter(9, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, setDate));
        builder.CloseComponent();
    };

    /// <summary>
    /// dateMissing disables the picker while its date is null, because a time set then would be
    /// discarded by the time property's setter.
    /// </summary>
    private RenderFragment TimePicker(string label, TimeSpan? time, bool dateMissing, Action<TimeSpan?> setTime) => builder =>
    {
        builder.OpenComponent<MudTimePicker>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "AmPm", true);
        // Uses a 12-hour display with AM/PM, but the value passed back is still a TimeSpan counted
        // from midnight.
        builder.AddComponentParameter(3, "TimeFormat", "h:mm tt");
        builder.AddComponentParameter(4, "PickerVariant", PickerVariant.Inline);
        builder.AddComponentParameter(5, "Variant", Variant.Outlined);
        builder.AddComponentParameter(6, "Margin", Margin.Dense);
        builder.AddComponentParameter(7, "Required", true);
        builder.AddComponentParameter(8, "Disabled", Workplace is null || dateMissing);
        builder.AddComponentParameter(9, "Time", time);
        builder.AddComponentParameter(10, "TimeChanged", EventCallback.Factory.Create<TimeSpan?>(this, setTime));
        builder.CloseComponent();
    };

    /// <summary>
    /// A multi-line required field whose ValueChanged writes the text straight into the matching
    /// note property of the break.
    /// </summary>
    private RenderFragment NoteField(string label, string? note, Action<string> setNote) => builder =>
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Required", true);
        builder.AddComponentParameter(3, "Variant", Variant.Outlined);
        builder.AddComponentParameter(4, "Margin", Margin.Dense);
        builder.AddComponentParameter(5, "Lines", 5);
        builder.AddComponentParameter(6, "Value", note);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setNote));
        builder.CloseComponent();
    };
}
