/*
 * Wraps an outlined, dense MudTextField<string> whose text is two-way bound through Value. The
 * Value setter normalises input. A value equal to the stored one is ignored. Otherwise it goes
 * through CorrectionFunc if one is set, is trimmed unless NoTrim is true, is stored, and is
 * announced through ValueChanged. Immediate is on, so every keystroke and every value the parent
 * sets as a parameter pass through that setter.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TextField : ComponentBase
{
    private string? _value;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(0);
        __builder.AddComponentParameter(1, "Label", this.Label);
        __builder.AddComponentParameter(2, "For", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => this.Value!));
        __builder.AddComponentParameter(3, "Variant", global::MudBlazor.Variant.Outlined);
        __builder.AddComponentParameter(4, "Margin", global::MudBlazor.Margin.Dense);
        __builder.AddComponentParameter(5, "Required", IsRequired);
        __builder.AddComponentParameter(6, "Clearable", Clearable);
        __builder.AddComponentParameter(7, "OnClearButtonClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Value = null));
        __builder.AddComponentParameter(8, "InputType", FieldType.GetValueOrDefault());
        __builder.AddComponentParameter(9, "OnBlur", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => Value?.Trim(' ')));
        __builder.AddComponentParameter(10, "Disabled", Disabled);
        __builder.AddComponentParameter(11, "Mask", (object?)Mask);
        __builder.AddComponentParameter(12, "Lines", Lines);
        // An unset MaxLength becomes int.MaxValue, so the inner field gets no practical length
        // limit.
        __builder.AddComponentParameter(13, "MaxLength", MaxLength.GetValueOrDefault(int.MaxValue));
        __builder.AddComponentParameter(14, "Immediate", true);
        __builder.AddComponentParameter(15, "AutoFocus", AutoFocus);
        __builder.AddComponentParameter(16, "Value", (object?)Value);
        // Typed text enters through the Value setter, so correction and trimming apply to every
        // keystroke. For example, with NoTrim false, typing "abc " stores and announces "abc".
        __builder.AddComponentParameter(17, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value!)));
        __builder.CloseComponent();
    }

    [Parameter, EditorRequired] public string Label { get; set; } = string.Empty;

    [Parameter] public bool IsRequired { get; set; }
    [Parameter] public bool Clearable { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool AutoFocus { get; set; }
    [Parameter] public bool NoTrim { get; set; }
    [Parameter] public int Lines { get; set; }
    [Parameter] public int? MaxLength { get; set; }
    [Parameter] public InputType? FieldType { get; set; }

    [Parameter] public IMask? Mask { get; set; }

    /// <summary>
    /// Applied before trimming, so it sees the raw input. That input can be null after the clear
    /// button is used.
    /// </summary>
    [Parameter] public Func<string?, string>? CorrectionFunc { get; set; }

    [Parameter] public EventCallback<string> ValueChanged { get; set; }

    [Parameter]
    public string? Value
    {
        get => _value;
        set
        {
            // Compares the raw incoming value with the stored value, which has already been
            // corrected and trimmed. For example, if "abc" is stored and "abc " arrives, the two
            // differ, so the input is processed and trimmed back to "abc", and ValueChanged still
            // fires with that same result.
            if (_value == value) return;

            if (CorrectionFunc != null)
                value = CorrectionFunc(value);

            // Trim() with no arguments strips all leading and trailing white space, including tabs
            // and newlines. NoTrim = true keeps the corrected value exactly as it is.
            _value = !NoTrim ? value?.Trim() : value;

            ValueChanged.InvokeAsync(_value);
        }
    }
}
