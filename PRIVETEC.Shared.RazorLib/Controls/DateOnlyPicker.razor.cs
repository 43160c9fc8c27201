/*
 * Lets a parent two-way bind a DateOnly? while the inner MudDatePicker works in DateTime?. The
 * private InputDate property is the bridge between the two. It converts Value to DateTime? for
 * display, and converts picked dates back to DateOnly? through the Value setter. The minimum and
 * maximum bounds go through the same extension-method conversion. The setter stores the value and
 * raises ValueChanged only when the value changes.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class DateOnlyPicker : ComponentBase
{
    private DateOnly? _value;

    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Here are some example masks:
    /// MM/dd/yyyy --> 02/26/2019
    /// MM/dd/yy --> 02/26/19
    /// dd.MM.yyyy --> 26.02.2019
    /// 
    /// You can read more in the official
    ///     dotnet documentation:
    /// https://learn.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings
    /// </summary>
    [Parameter]
    public string DateFormat { get; set; } = "MMM dd, yyyy";
    [Parameter]
    public DateOnly? MinimumDate { get; set; }
    [Parameter]
    public DateOnly? MaximumDate { get; set; }
    [Parameter]
    public bool IsRequired { get; set; } = false;
    [Parameter]
    public bool Clearable { get; set; } = false;
    [Parameter]
    public int? FixDay { get; set; }

    [Parameter]
    public EventCallback<DateOnly?> ValueChanged { get; set; }

    [Parameter]
    public DateOnly? Value
    {
        get
        {
            return _value;
        }
        set
        {
            // Lifted nullable comparison: two nulls are equal and return early, while null against
            // a date counts as a change.
            if (_value == value)
                return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    /// <summary>
    /// The getter is null when Value is null. The setter writes through Value, so a date picked
    /// here gets the same change check and ValueChanged notification.
    /// </summary>
    private DateTime? InputDate
    {
        get => Value?.ToDateTimeZeroed();
        set => Value = value?.ToDateOnly();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Label", Label);
        // The For expression targets InputDate because the picker's value type is DateTime?, not
        // DateOnly?.
        builder.AddComponentParameter(2, "For", (Expression<Func<DateTime?>>)(() => InputDate));
        builder.AddComponentParameter(3, "DateFormat", DateFormat);
        builder.AddComponentParameter(4, "MinDate", MinimumDate?.ToDateTimeZeroed());
        builder.AddComponentParameter(5, "MaxDate", MaximumDate?.ToDateTimeZeroed());
        builder.AddComponentParameter(6, "Required", IsRequired);
        builder.AddComponentParameter(7, "Clearable", Clearable);
        builder.AddComponentParameter(8, "PickerVariant", PickerVariant.Dialog);
        builder.AddComponentParameter(9, "Variant", Variant.Outlined);
        builder.AddComponentParameter(10, "Margin", Margin.Dense);
        builder.AddComponentParameter(11, "AutoClose", true);
        // FixDay is passed straight to the picker; null leaves the day unfixed.
        builder.AddComponentParameter(12, "FixDay", FixDay);
        builder.AddComponentParameter(13, "Date", InputDate);
        // The picker reports DateTime?, and assigning InputDate converts it back to DateOnly?
        // before it reaches Value.
        builder.AddComponentParameter(14, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { InputDate = value; }));
        builder.CloseComponent();
    }
}
