using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

/// <summary>
/// A nullable whole-number field that holds its value locally and reports changes through
/// ValueChanged.
/// </summary>
public class NumericIntField : ComponentBase
{
    private int? _value;

    /// <summary>
    /// Required
    /// Text that will be displayed next to the field
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Optional
    /// The smallest value this field will accept
    /// </summary>
    [Parameter]
    public int? MinValue { get; set; }

    /// <summary>
    /// Optional
    /// The largest value this field will accept
    /// </summary>
    [Parameter]
    public int? MaxValue { get; set; }

    /// <summary>
    /// Optional
    /// Whether or not the field should display a red border to let the user know they need to enter a value
    /// </summary>
    [Parameter]
    public bool IsRequired { get; set; } = false;

    /// <summary>
    /// Raised when the field value changes
    /// </summary>
    [Parameter]
    public EventCallback<int?> ValueChanged { get; set; }

    /// <summary>
    /// The value of the field
    /// </summary>
    [Parameter]
    public int? Value
    {
        get => _value;
        set
        {
            // Equal values are ignored, which breaks the loop between MudNumericField's callback
            // and the parent binding.
            if (_value == value) return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<int?>>(0);
        builder.AddAttribute(1, "Label", Label);
        // MudNumericField uses this expression to match validation messages to this field.
        builder.AddAttribute(2, "For", (Expression<Func<int?>>)(() => Value));
        builder.AddAttribute(3, "Variant", Variant.Outlined);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        // Null bounds leave the limits of int up to MudNumericField.
        builder.AddAttribute(5, "Min", MinValue);
        builder.AddAttribute(6, "Max", MaxValue);
        builder.AddAttribute(7, "Required", IsRequired);
        // Immediate makes the parent receive each edit while the user is typing, not only on blur.
        builder.AddAttribute(8, "Immediate", true);
        builder.AddAttribute(9, "Value", Value);
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Value = value; }));
        builder.CloseComponent();
    }
}
