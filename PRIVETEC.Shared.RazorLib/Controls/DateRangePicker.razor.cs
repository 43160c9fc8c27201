/*
 * Wraps a MudDateRangePicker so a parent can two-way bind a DateRange? with dialog, outlined and
 * dense defaults. Unlike DateOnlyPicker, the bounds are DateTime? and are passed through
 * unconverted, and no For expression or Required flag is set. Changes from the parent and from the
 * picker both go through the Value setter.
 */
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class DateRangePicker : ComponentBase
{
    private DateRange? _value;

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
    public DateTime? MinimumDate { get; set; }
    [Parameter]
    public DateTime? MaximumDate { get; set; }
    [Parameter]
    public bool Clearable { get; set; } = false;

    [Parameter]
    public EventCallback<DateRange?> ValueChanged { get; set; }

    [Parameter]
    public DateRange? Value
    {
        get
        {
            return _value;
        }
        set
        {
            // Uses the == operator on DateRange?; when it reports equal, the value is not stored
            // and no ValueChanged event is raised.
            if (_value == value)
                return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDateRangePicker>(0);
        builder.AddComponentParameter(1, "Label", Label);
        builder.AddComponentParameter(2, "DateFormat", DateFormat);
        // Null bounds are passed as null, leaving that side of the range open in the picker.
        builder.AddComponentParameter(3, "MinDate", MinimumDate);
        builder.AddComponentParameter(4, "MaxDate", MaximumDate);
        builder.AddComponentParameter(5, "Clearable", Clearable);
        builder.AddComponentParameter(6, "PickerVariant", PickerVariant.Dialog);
        builder.AddComponentParameter(7, "Variant", Variant.Outlined);
        builder.AddComponentParameter(8, "Margin", Margin.Dense);
        builder.AddComponentParameter(9, "AutoClose", true);
        builder.AddComponentParameter(10, "DateRange", Value);
        // The picker's callback is typed DateRange, not DateRange?; the chosen range is routed
        // through the Value setter, which decides whether to raise ValueChanged.
        builder.AddComponentParameter(11, "DateRangeChanged", EventCallback.Factory.Create<DateRange>(this, (DateRange value) => { Value = value; }));
        builder.CloseComponent();
    }
}
