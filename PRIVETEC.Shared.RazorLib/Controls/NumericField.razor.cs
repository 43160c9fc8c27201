using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

/// <summary>
/// A decimal field that can be nullable. When IsCurrency is set, it shows a leading adornment and
/// rounds to cents on blur.
/// </summary>
public class NumericField : ComponentBase
{
    private decimal? _value;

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
    public decimal? MinValue { get; set; }

    /// <summary>
    /// Optional
    /// The largest value this field will accept
    /// </summary>
    [Parameter]
    public decimal? MaxValue { get; set; }

    /// <summary>
    /// Optional
    /// Whether or not the field should display a red border to let the user know they need to enter a value
    /// </summary>
    [Parameter]
    public bool IsRequired { get; set; } = false;

    /// <summary>
    /// Optional
    /// Whether or not the field should format as currency
    /// </summary>
    [Parameter]
    public bool IsCurrency { get; set; } = false;

    /// <summary>
    /// Optional
    /// Whether or not the field should display an option to clear the field contents
    /// </summary>
    [Parameter]
    public bool Clearable { get; set; } = false;

    /// <summary>
    /// Optional
    /// Whether or not the field accepts user input
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; } = false;

    /// <summary>
    /// Optional
    /// Whether or not to hide the arrows used to increment / decrement the value of the field
    /// </summary>
    [Parameter]
    public bool HideSpinButtons { get; set; } = false;

    /// <summary>
    /// Optional
    /// The adornment text to display in the field, a dollar sign when not set
    /// </summary>
    [Parameter]
    public string? AdornmentText { get; set; }

    /// <summary>
    /// Optional
    /// The position to display the text in the field
    /// </summary>
    [Parameter]
    public Adornment? AdornmentPosition { get; set; }

    /// <summary>
    /// Raised when the field value changes
    /// </summary>
    [Parameter]
    public EventCallback<decimal?> ValueChanged { get; set; }

    /// <summary>
    /// The value of the field
    /// </summary>
    [Parameter]
    public decimal? Value
    {
        get => _value;
        set
        {
            // Assigning an equal value, including null to null, raises no event. This prevents a
            // feedback loop with the parent binding.
            if (_value == value) return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    /// <summary>
    /// Where the field should display the text
    /// </summary>
    private Adornment Position => IsCurrency ? Adornment.Start : Adornment.None;

    /// <summary>
    /// Round the currency-formatted text to the nearest cent when the field loses focus
    /// </summary>
    private void OnBlur()
    {
        // Rounding only applies in currency mode and only when the field has a value. A cleared
        // field stays null.
        if (!IsCurrency || !Value.HasValue) return;

        // This uses the default banker's rounding. For example, 2.345 becomes 2.34, 2.355 becomes
        // 2.36, and 12.3 stays 12.3. A changed value is pushed to the parent through the setter.
        Value = Math.Round(Value.Value, 2);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<decimal?>>(0);
        builder.AddAttribute(1, "Label", Label);
        builder.AddAttribute(2, "For", (Expression<Func<decimal?>>)(() => Value));
        builder.AddAttribute(3, "Variant", Variant.Outlined);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        // Null bounds leave MudNumericField's own limits in place.
        builder.AddAttribute(5, "Min", MinValue);
        builder.AddAttribute(6, "Max", MaxValue);
        builder.AddAttribute(7, "Required", IsRequired);
        // The text defaults to "$" even when not in currency mode. It only shows when the
        // adornment position is something other than None.
        builder.AddAttribute(8, "AdornmentText", AdornmentText ?? "$");
        builder.AddAttribute(9, "AdornmentColor", Color.Primary);
        // An explicit AdornmentPosition takes priority over the position implied by IsCurrency.
        builder.AddAttribute(10, "Adornment", AdornmentPosition ?? Position);
        builder.AddAttribute(11, "Clearable", Clearable);
        builder.AddAttribute(12, "Disabled", Disabled);
        builder.AddAttribute(13, "HideSpinButtons", HideSpinButtons);
        builder.AddAttribute(14, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, new Action(OnBlur)));
        // With Immediate set, unrounded values reach the parent while the user is typing. Rounding
        // only happens once the field loses focus. A floor above zero would raise the first digits
        // typed to it (50 over a floor of 40 would become 400), so such a field updates on leaving.
        builder.AddAttribute(15, "Immediate", !(MinValue > 0));
        builder.AddAttribute(16, "Value", Value);
        builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { Value = value; }));
        builder.CloseComponent();
    }
}
