using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

/// <summary>
/// Wraps a MudSelect so the selection is held locally and reported through ValueChanged. Items are
/// rendered in list order, with DisplayFunc supplying each label.
/// </summary>
public class DropdownControl<TValue> : ComponentBase
{
    private TValue? _value;

    /// <summary>
    /// Required
    /// A list of items that the dropdown will display
    /// </summary>
    [Parameter, EditorRequired]
    public List<TValue> Items { get; set; } = new();

    /// <summary>
    /// Required
    /// Converts a dropdown item into the string that will be displayed to the user
    /// </summary>
    [Parameter, EditorRequired]
    public Func<TValue, string> DisplayFunc { get; set; } = default!;

    /// <summary>
    /// Required
    /// Text that will be displayed next to the dropdown
    /// </summary>
    [Parameter, EditorRequired]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Optional
    /// Whether or not the dropdown should display an option to clear the dropdown selection
    /// </summary>
    [Parameter]
    public bool Clearable { get; set; } = false;

    /// <summary>
    /// Optional
    /// Whether or not the dropdown will display a red border to let the user know they need to select an option
    /// </summary>
    [Parameter]
    public bool IsRequired { get; set; } = false;

    /// <summary>
    /// Raised when the dropdown selection changes
    /// </summary>
    [Parameter]
    public EventCallback<TValue> ValueChanged { get; set; }

    /// <summary>
    /// The value of the dropdown
    /// </summary>
    [Parameter]
    public TValue Value
    {
        // When nothing has been selected yet, this returns the type's default, for example null
        // for reference types and 0 for int.
        get => _value ?? default!;
        set
        {
            // Setting the value the control already holds does nothing and raises no event. This
            // stops the MudSelect callback and the parent re-binding the same value from
            // triggering each other in a loop.
            if (Compare(_value!, value)) return;

            _value = value;
            // The callback is started but not awaited, so the parent's handler may still be
            // running when the setter returns.
            ValueChanged.InvokeAsync(value);
        }
    }

    private static bool Compare(TValue x, TValue y)
    {
        return EqualityComparer<TValue>.Default.Equals(x, y);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<TValue>>(0);
        builder.AddAttribute(1, "Label", Label);
        // MudSelect uses this expression to find validation messages for the bound field.
        builder.AddAttribute(2, "For", (Expression<Func<TValue>>)(() => Value));
        builder.AddAttribute(3, "Variant", Variant.Outlined);
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Required", IsRequired);
        builder.AddAttribute(6, "Clearable", Clearable);
        // Clearing goes through the setter, so the parent receives the default value through
        // ValueChanged.
        builder.AddAttribute(7, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Value = default!; }));
        // Immediate makes MudSelect report changes as they happen rather than waiting for blur.
        builder.AddAttribute(8, "Immediate", true);
        builder.AddAttribute(9, "Value", Value);
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<TValue>(this, value => { Value = value; }));
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            // If Items is empty, the dropdown still renders but offers no options.
            foreach (var item in Items)
            {
                itemsBuilder.OpenComponent<MudSelectItem<TValue>>(12);
                itemsBuilder.AddAttribute(13, "Value", item);
                itemsBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(15, DisplayFunc(item));
                }));
                itemsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
