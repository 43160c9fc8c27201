/*
 * Renders a fixed confirmation page telling the payer that the invoice has been paid. It shows a
 * centered success heading above a centered paragraph that ends with an inline link. It has no
 * parameters, injected services, state or lifecycle code, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices;

public partial class InvoicePaidDisplay : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Large);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(containerBuilder =>
        {
            // Success color, heading typography and top and bottom margin classes set the heading
            // apart from the paragraph below it.
            containerBuilder.OpenComponent<MudText>(3);
            containerBuilder.AddComponentParameter(4, "Class", "mt-16 mb-5");
            containerBuilder.AddComponentParameter(5, "Typo", Typo.h5);
            containerBuilder.AddComponentParameter(6, "Align", Align.Center);
            containerBuilder.AddComponentParameter(7, "Color", Color.Success);
            containerBuilder.AddComponentParameter(8, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddMarkupContent(9, "Invoice has been paid.");
            }));
            containerBuilder.CloseComponent();

            containerBuilder.OpenComponent<MudText>(10);
            containerBuilder.AddComponentParameter(11, "Typo", Typo.body1);
            containerBuilder.AddComponentParameter(12, "Align", Align.Center);
            containerBuilder.AddComponentParameter(13, "ChildContent", (RenderFragment)(textBuilder =>
            {
                // AddMarkupContent inserts its text as raw markup rather than encoded text; these
                // literals contain no tags, so they display as written.
                textBuilder.AddMarkupContent(14,
                    "You will receive an email with payment confirmation shortly. " +
                    "If you would like to learn more about making invoicing easy, visit our website ");
                // The link sits inside the same MudText as the sentence, so it renders inline and
                // completes it with "here.".
                textBuilder.OpenComponent<MudLink>(15);
                textBuilder.AddComponentParameter(16, "Href", "https://vendor.example");
                textBuilder.AddComponentParameter(17, "Color", Color.Info);
                textBuilder.AddComponentParameter(18, "ChildContent", (RenderFragment)(linkBuilder =>
                {
                    linkBuilder.AddMarkupContent(19, "here.");
                }));
                textBuilder.CloseComponent();
            }));
            containerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
