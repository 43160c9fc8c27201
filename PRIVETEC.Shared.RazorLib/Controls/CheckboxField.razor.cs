/*
 * Wraps a MudCheckBox<bool> for two-way binding with the info colour. Changes from the parent and
 * from clicks both pass through the Value setter, which raises ValueChanged only on a real change.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class CheckboxField : ComponentBase
{
    /// <summary>
    /// Null means never set, and the getter reports false. Setting false the first time still
    /// differs from null, so false is stored and ValueChanged fires once.
    /// </summary>
    private bool? _value;

    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public EventCallback<bool> ValueChanged { get; set; }

    [Parameter]
    public bool Value
    {
        get
        {
            return _value ?? false;
        }
        set
        {
            if (Compare(_value, value))
                return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCheckBox<bool>>(0);
        builder.AddComponentParameter(1, "Label", Label);
        builder.AddComponentParameter(2, "For", (Expression<Func<bool>>)(() => Value));
        builder.AddComponentParameter(3, "Color", Color.Info);
        builder.AddComponentParameter(4, "Value", Value);
        // A click routes through the Value setter, so ValueChanged is raised by the setter rather
        // than directly.
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { Value = value; }));
        builder.CloseComponent();
    }

    private static bool Compare(bool? x, bool? y)
    {
        return EqualityComparer<bool?>.Default.Equals(x, y);
    }
}
