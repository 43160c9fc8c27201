/*
 * Renders a home page card offering a call with a merchant specialist, with an illustration, a
 * heading, a short pitch and a button. BuildRenderTree opens the outer paper and passes
 * BuildPaperContent as its child content. A click on the button runs ScheduleCall, which sends a
 * fixed string to a browser-side function through the injected JS runtime. The component keeps no
 * state between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Cards;

public class MerchantSpecialistCard : ComponentBase
{
    // Injected Services
    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    // Functions
    public async Task ScheduleCall()
    {
        // Awaits the browser-side CalendlyInterop.schedule call, which returns no value; if the
        // script fails, the awaited call throws here.
        await JsRuntime.InvokeVoidAsync("CalendlyInterop.schedule", "sample-specialist");
    }

    // Layout
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so that Blazor's diffing can match nodes between
        // renders.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Elevation", 12);
        builder.AddComponentParameter(2, "Class", "d-flex flex-column pa-8");
        builder.AddComponentParameter(3, "Height", "100%");
        // The method group becomes a RenderFragment, so the paper invokes BuildPaperContent with
        // its own builder, and that builder's sequence numbers start again at zero.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildPaperContent);
        builder.CloseComponent();
    }

    private void BuildPaperContent(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<img class=\"mx-auto\" src=\"img/illustrations/review-doc.svg\" style=\"max-height: 160px;\">");

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Class", "mt-14");
        builder.AddComponentParameter(3, "Typo", Typo.h5);
        builder.AddComponentParameter(4, "Align", Align.Center);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Merchant Specialist")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "mt-4");
        builder.AddComponentParameter(8, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(9, "Align", Align.Center);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(0,
            "Interested in accepting card payments in-person, over the phone, or through your ecommerce store? Schedule a call to get started.")));
        builder.CloseComponent();

        builder.OpenElement(11, "div");
        // Inside the paper's flex column, mt-auto pushes this row to the bottom, so the button
        // sits at the card's foot however long the text is.
        builder.AddAttribute(12, "class", "d-flex mt-auto");
        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Class", "mx-auto mt-14");
        builder.AddComponentParameter(15, "Color", Color.Primary);
        builder.AddComponentParameter(16, "Variant", Variant.Filled);
        builder.AddComponentParameter(17, "Size", Size.Medium);
        builder.AddComponentParameter(18, "FullWidth", true);
        // With this as the receiver, Blazor re-renders this component once ScheduleCall's task
        // completes.
        builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ScheduleCall));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Schedule a Call")));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
