using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

/// <summary>
/// A nullable long field. Unlike the int field, it has no min or max parameters.
/// </summary>
public class NumericLongField : ComponentBase
{
    private long? _value;

    /// <summary>
    /// Required
    /// Text that will be displayed next to the field
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Optional
    /// Whether or not the field should display a red border to let the user know that they need to enter a value
    /// </summary>
    [Parameter]
    public bool IsRequired { get; set; } = false;

    /// <summary>
    /// Raised whenever the field Value changes
    /// </summary>
    [Parameter]
    public EventCallback<long?> ValueChanged { get; set; }

    /// <summary>
    /// The value of the field
    /// </summary>
    [Parameter]
    public long? Value
    {
        get => _value;
        set
        {
            // Equal values, including null to null, raise no event, which avoids update loops with
            // the parent.
            if (_value == value) return;

            _value = value;
            // The callback is started but not awaited, so the setter returns before the parent
            // finishes handling it.
            ValueChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<long?>>(0);
        builder.AddAttribute(1, "Label", Label);
        // MudNumericField uses this expression to look up validation messages for the value.
        builder.AddAttribute(2, "For", (Expression<Func<long?>>)(() => Value));
        builder.AddAttribute(3, "Variant", Variant.Outlined);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Required", IsRequired);
        builder.AddAttribute(6, "Immediate", true);
        builder.AddAttribute(7, "Value", Value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<long?>(this, value => { Value = value; }));
        builder.CloseComponent();
    }
}
