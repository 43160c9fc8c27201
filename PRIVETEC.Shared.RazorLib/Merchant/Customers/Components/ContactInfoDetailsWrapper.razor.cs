/*
 * Lays out one row for a contact detail that can be primary: the caller's ChildContent, a spacer,
 * then three small buttons to make it primary, edit it or remove it. The buttons change nothing
 * themselves. Each passes Value to a callback from the parent, so the parent owns the real change
 * and the server call. The ICanBePrimary constraint lets the star read Value.IsPrimary.
 */
using PRIVETEC.Shared.Merchant.Customers;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class ContactInfoDetailsWrapper<TValue> : ComponentBase
where TValue : ICanBePrimary 
{
    /// <summary>
    /// These four constants are SVG path markup handed to the MudBlazor buttons as their Icon and
    /// ToggledIcon parameters.
    /// </summary>
    private const string StarBorderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 9.24l-7.19-.62L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21 12 17.27 18.18 21l-1.63-7.03L22 9.24zM12 15.4l-3.76 2.27 1-4.28-3.32-2.88 4.38-.38L12 6.1l1.71 4.04 4.38.38-3.32 2.88 1 4.28L12 15.4z\"/>";
    private const string StarIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 17.27 18.18 21l-1.64-7.03L22 9.24l-7.19-.61L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21z\"/>";
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
    private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13H5v-2h14v2z\"/>";

    [Parameter, EditorRequired] public RenderFragment ChildContent { get; set; } = null!;
    [Parameter, EditorRequired] public ValidationResult ValidationResult { get; set; } = null!;
    [Parameter, EditorRequired] public Func<TValue, Task> OnSetPrimaryAsync { get; set; } = null!;
    [Parameter, EditorRequired] public Func<TValue, Task> OnRemoveAsync { get; set; } = null!;
    [Parameter, EditorRequired] public Action<TValue> OnToggleEditMode { get; set; } = null!;
    [Parameter, EditorRequired] public TValue Value { get; set; }  = default!;
    /// <summary>
    /// One flag disables all three buttons together.
    /// </summary>
    [Parameter, EditorRequired] public bool DisableButtons { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-4 my-3");
        builder.AddContent(2, ChildContent);
        builder.AddMarkupContent(3, "\n\n    ");

        builder.OpenComponent<MudSpacer>(4);
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n\n    ");

        builder.OpenComponent<MudToggleIconButton>(6);
        // Toggled is read from Value.IsPrimary on every render, so the star follows the parent's
        // data.
        builder.AddComponentParameter(7, "Toggled", Value.IsPrimary);
        // Created with this component as receiver, so Blazor re-renders it after the handler
        // finishes.
        builder.AddComponentParameter(8, "ToggledChanged", EventCallback.Factory.Create<bool>(this, ToggledChanged));
        builder.AddComponentParameter(9, "Disabled", DisableButtons);
        builder.AddComponentParameter(10, "Icon", StarBorderIcon);
        builder.AddComponentParameter(11, "ToggledIcon", StarIcon);
        builder.AddComponentParameter(12, "ToggledColor", Color.Warning);
        builder.AddComponentParameter(13, "Color", Color.Warning);
        builder.AddComponentParameter(14, "Size", Size.Small);
        builder.AddComponentParameter(15, "ToggledSize", Size.Small);
        builder.CloseComponent();
        builder.AddMarkupContent(16, "\n\n    ");

        builder.OpenComponent<MudIconButton>(17);
        builder.AddComponentParameter(18, "Icon", EditIcon);
        builder.AddComponentParameter(19, "Disabled", DisableButtons);
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleEditMode));
        builder.AddComponentParameter(21, "Color", Color.Info);
        builder.AddComponentParameter(22, "Size", Size.Small);
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\n\n    ");

        builder.OpenComponent<MudIconButton>(24);
        builder.AddComponentParameter(25, "Icon", RemoveIcon);
        builder.AddComponentParameter(26, "Disabled", DisableButtons);
        builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Remove));
        builder.AddComponentParameter(28, "Color", Color.Error);
        builder.AddComponentParameter(29, "Size", Size.Small);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The new toggle value is ignored, and a primary value is never sent. Clicking the star of the
    /// current primary does nothing; primary can only move by clicking another row's star.
    /// </summary>
    private async Task ToggledChanged(bool toggledTo)
    {
        if (Value.IsPrimary)
            return;
        
        await OnSetPrimaryAsync.Invoke(Value);
    }
    
    /// <summary>
    /// Awaits the parent's handler, so the re-render that follows the EventCallback happens only
    /// after the removal finishes.
    /// </summary>
    private async Task Remove()
    {
        await OnRemoveAsync.Invoke(Value);
    }

    /// <summary>
    /// The parent decides whether this toggles edit mode on or off.
    /// </summary>
    private void ToggleEditMode() 
        => OnToggleEditMode.Invoke(Value);
}
