/*
 * Shows a centered message saying that the connection to the named onboarding component failed,
 * with a filled button that invokes the caller's retry action. The component holds no state of its
 * own; the parent decides when to show it and what retrying does.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class RetryOnboardButton : ComponentBase
{
    [Parameter, EditorRequired] public Action OnOnboardRetry { get; set; }
    /// <summary>
    /// The title defaults to empty, and in that case the message reads "Could not connect to ."
    /// </summary>
    [Parameter, EditorRequired] public string OnboardComponentTitle { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column justify-center w-100 my-16");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mx-auto mb-3");
        builder.AddAttribute(4, "style", "max-width: 400px;");
        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Typo", Typo.h6);
        builder.AddComponentParameter(7, "Align", Align.Center);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
        {
            text.AddMarkupContent(9, "\n            Could not connect to ");
            // AddContent inserts the title as encoded text, so any markup in it is shown literally
            // rather than rendered.
            text.AddContent(10, OnboardComponentTitle);
            text.AddMarkupContent(11, ".\n            Click the button below to try again.\n        ");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(12, "\n    ");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "mx-auto");
        builder.OpenComponent<MudButton>(15);
        builder.AddComponentParameter(16, "Class", "px-8");
        builder.AddComponentParameter(17, "Variant", Variant.Filled);
        builder.AddComponentParameter(18, "Color", Color.Primary);
        // The plain Action is wrapped in a mouse-click callback that ignores the event arguments.
        // Using this as the receiver re-renders this component after the action runs.
        builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOnboardRetry));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(button =>
            button.AddMarkupContent(21, "\n            Retry Connection\n        ")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}
