/*
 * Wraps a clearable MudTextField as a search box whose text is two-way bound through SearchString
 * and SearchStringChanged. Immediate is on, so every keystroke is written into SearchString. The
 * setter stores the text and notifies the parent only when it differs from the stored value. The
 * clear button sets the value to null through the same setter, so clearing also notifies the
 * parent.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableSearchField : ComponentBase
{
    /// <summary>
    /// Backing store for SearchString. Comparing against it lets the setter skip the change
    /// callback when a value repeats.
    /// </summary>
    private string? _searchString;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(0);
        __builder.AddComponentParameter(1, "Class", "mt-0 mb-6");
        __builder.AddComponentParameter(2, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Placeholder));
        __builder.AddComponentParameter(3, "OnClearButtonClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, new global::System.Action(this.Clear))));
        __builder.AddComponentParameter(4, "Clearable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(5, "AdornmentIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>"));
        __builder.AddComponentParameter(6, "AdornmentColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddComponentParameter(7, "Adornment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Adornment>(global::MudBlazor.Adornment.Start));
        __builder.AddComponentParameter(8, "IconSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Medium));
        __builder.AddComponentParameter(9, "Immediate", true);
        __builder.AddComponentParameter(10, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.SearchString));
        // Typing writes through the SearchString setter rather than directly into the field, so
        // each change reaches SearchStringChanged.
        __builder.AddComponentParameter(11, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object) this, new global::System.Action<string>((string __value) => this.SearchString = __value), this.SearchString))));
        __builder.CloseComponent();
    }

    [Parameter, EditorRequired] public string Placeholder { get; set; } = string.Empty;

    [Parameter] public EventCallback<string> SearchStringChanged { get; set; }

    [Parameter]
    public string? SearchString
    {
        get => _searchString;
        set
        {
            // Also stops a round trip with the parent. For example, typing "ab" stores "ab" and
            // notifies the parent; when the parent passes "ab" back as a parameter, the setter
            // returns here and no second callback fires.
            if (_searchString == value) return;
            _searchString = value;
            // The returned task is not awaited, so the setter returns before the parent's handler
            // finishes.
            SearchStringChanged.InvokeAsync(value);
        }
    }

    private void Clear()
    {
        // Null, not an empty string, is passed to the parent, so a handler that filters on the
        // text receives null after a clear.
        SearchString = null;
    }
}
