/*
 * Renders a full-width, filled, primary submit button whose form depends on the bound object's
 * validation state at render time. When ValidationResult.IsValid is true, the button calls
 * OnSubmitAsync on click. Otherwise the same button is drawn disabled inside a tooltip placed
 * above it, which lists every validation error. The state is read only while rendering, so the
 * button switches between the two forms only when this component re-renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class FormSubmissionButton : ComponentBase
{
    [Parameter, EditorRequired]
    public IValidatable ValidatableObject { get; set; } = default!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = default!;

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The return at the end of this branch keeps the tooltip from also being emitted. The two
        // branches use separate sequence numbers (0–6 and 7–29), so the renderer treats a switch
        // between them as a replacement rather than an update.
        if (ValidatableObject.ValidationResult.IsValid)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmitAsync));
            builder.AddAttribute(2, "Variant", Variant.Filled);
            builder.AddAttribute(3, "Color", Color.Primary);
            builder.AddAttribute(4, "FullWidth", true);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(6, ButtonText);
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudTooltip>(7);
        builder.AddAttribute(8, "RootClass", "w-100");
        builder.AddAttribute(9, "Arrow", true);
        builder.AddAttribute(10, "Placement", Placement.Top);
        builder.AddAttribute(11, "TooltipContent", (RenderFragment)(errorsBuilder =>
        {
            // Each error gets its own MudText line. An empty Errors collection on an invalid
            // result leaves the tooltip blank.
            foreach (var error in ValidatableObject.ValidationResult.Errors)
            {
                errorsBuilder.OpenComponent<MudText>(12);
                errorsBuilder.AddAttribute(13, "Class", "pr-12");
                errorsBuilder.AddAttribute(14, "Typo", Typo.body2);
                errorsBuilder.AddAttribute(15, "Color", Color.Error);
                errorsBuilder.AddAttribute(16, "Align", Align.Left);
                errorsBuilder.AddAttribute(17, "GutterBottom", true);
                errorsBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // Prefixes each message with a dash, so the tooltip reads as a bulleted list.
                    textBuilder.AddMarkupContent(19, "\n                    - ");
                    textBuilder.AddContent(20, error.ErrorMessage);
                }));
                errorsBuilder.CloseComponent();
            }
        }));
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
            buttonBuilder.OpenComponent<MudButton>(22);
            buttonBuilder.AddAttribute(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmitAsync));
            buttonBuilder.AddAttribute(24, "Variant", Variant.Filled);
            buttonBuilder.AddAttribute(25, "Color", Color.Primary);
            buttonBuilder.AddAttribute(26, "FullWidth", true);
            // The click callback is still attached, but the button is disabled, so the user cannot
            // submit until the result becomes valid.
            buttonBuilder.AddAttribute(27, "Disabled", true);
            buttonBuilder.AddAttribute(28, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(29, ButtonText);
            }));
            buttonBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
