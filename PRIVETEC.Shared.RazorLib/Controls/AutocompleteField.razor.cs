/*
 * Wraps a MudAutocomplete so a parent can two-way bind a TValue with one set of fixed styling
 * defaults. The parent's search, display and optional refresh callbacks are forwarded to the inner
 * control. The Value setter is the single path by which both parent assignments and user picks
 * change the stored value. It stores the value and raises ValueChanged only when the default
 * equality comparer sees a difference. A refresh adornment appears only when RefreshFunc is
 * supplied, and an indeterminate progress bar is drawn under the field while Loading is true.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class AutocompleteField<TValue> : ComponentBase
{
    /// <summary>
    /// Stays null until a value is first set; the getter reports default(TValue) meanwhile.
    /// </summary>
    private TValue? _value;

    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    [EditorRequired]
    public Func<string, Task<IEnumerable<TValue>>> SearchFunc { get; set; } = null!;

    [Parameter]
    [EditorRequired]
    public Func<TValue?, string> ToStringFunc { get; set; } = null!;

    [Parameter]
    public Func<Task>? RefreshFunc { get; set; }
    [Parameter]
    public bool Loading { get; set; } = false;
    [Parameter]
    public bool IsRequired { get; set; } = false;
    [Parameter]
    public bool Clearable { get; set; } = false;
    [Parameter]
    public bool Disabled { get; set; } = false;
    [Parameter]
    public Margin? Margin { get; set; }

    [Parameter]
    public EventCallback<TValue> ValueChanged { get; set; }

    /// <summary>
    /// Setting a value equal to the stored one returns early with no event, so a parent echoing the
    /// value back through binding does not raise ValueChanged again; e.g. stored 5, set 5, nothing
    /// happens.
    /// </summary>
    [Parameter]
    public TValue Value
    {
        get
        {
            return _value ?? default!;
        }
        set
        {
            if (Compare(_value!, value))
                return;

            _value = value;
            ValueChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudAutocomplete<TValue>>(0);
        builder.AddComponentParameter(1, "Label", Label);
        builder.AddComponentParameter(2, "For", (Expression<Func<TValue>>)(() => Value));
        // MudAutocomplete expects a search delegate taking a cancellation token; this adapter
        // drops the token and calls the parent's one-argument SearchFunc.
        builder.AddComponentParameter(3, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<TValue>>>)((value, token) => SearchFunc(value)));
        builder.AddComponentParameter(4, "ToStringFunc", ToStringFunc);
        builder.AddComponentParameter(5, "Required", IsRequired);
        builder.AddComponentParameter(6, "Clearable", Clearable);
        // Clearing assigns default through the Value setter, so ValueChanged fires unless the
        // value was already default.
        builder.AddComponentParameter(7, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Value = default!; }));
        builder.AddComponentParameter(8, "Disabled", Disabled);
        builder.AddComponentParameter(9, "SelectValueOnTab", true);
        builder.AddComponentParameter(10, "Variant", Variant.Outlined);
        builder.AddComponentParameter(11, "Margin", Margin ?? MudBlazor.Margin.Dense);
        // The dropdown lists at most 50 matches.
        builder.AddComponentParameter(12, "MaxItems", (int?)50);
        builder.AddComponentParameter(13, "AdornmentColor", Color.Info);
        builder.AddComponentParameter(14, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
        // The adornment is hidden without RefreshFunc, but its click handler is still wired;
        // RefreshData does nothing in that case.
        builder.AddComponentParameter(15, "Adornment", RefreshFunc is null ? Adornment.None : Adornment.End);
        builder.AddComponentParameter(16, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
        builder.AddComponentParameter(17, "Value", Value);
        // A selection made in the dropdown goes through the Value setter, so it gets the same
        // change check and notification as a parent assignment.
        builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<TValue>(this, (TValue value) => { Value = value; }));
        builder.CloseComponent();

        // The progress bar sits after the closed autocomplete, so it renders below the field only
        // while Loading is true.
        if (Loading)
        {
            builder.OpenComponent<MudProgressLinear>(19);
            builder.AddComponentParameter(20, "Indeterminate", true);
            builder.AddComponentParameter(21, "Color", Color.Info);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The default comparer treats two nulls as equal and uses TValue's own equality otherwise.
    /// </summary>
    private static bool Compare(TValue x, TValue y)
    {
        return EqualityComparer<TValue>.Default.Equals(x, y);
    }

    private async Task RefreshData()
    {
        if (RefreshFunc is null)
            return;

        await RefreshFunc.Invoke();
    }
}
