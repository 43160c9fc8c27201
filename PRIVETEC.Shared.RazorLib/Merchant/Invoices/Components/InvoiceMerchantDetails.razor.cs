/*
 * Renders a merchant's name, email and primary phone as three labelled rows inside an elevated
 * MudPaper that holds a MudGrid. It builds the render tree by hand instead of from Razor markup.
 * BuildRenderTree opens the paper and the grid, then calls AddDetailItem once per field, each time
 * with its own outer sequence number. AddDetailItem wraps each item in a region, so the inner
 * sequence numbers 0 to 25 can repeat across the three items without clashing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public class InvoiceMerchantDetails : ComponentBase
{
    /// <summary>
    /// The icon constants hold raw SVG path markup, passed unchanged as the MudIcon Icon parameter.
    /// </summary>
    private const string BusinessIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 7V3H2v18h20V7H12zM6 19H4v-2h2v2zm0-4H4v-2h2v2zm0-4H4V9h2v2zm0-4H4V5h2v2zm4 12H8v-2h2v2zm0-4H8v-2h2v2zm0-4H8V9h2v2zm0-4H8V5h2v2zm10 12h-8v-2h2v-2h-2v-2h2v-2h-2V9h8v10zm-2-8h-2v2h2v-2zm0 4h-2v2h2v-2z\"/>";

    private const string EmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";

    private const string PhoneIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.62 10.79c1.44 2.83 3.76 5.14 6.59 6.59l2.2-2.2c.27-.27.67-.36 1.02-.24 1.12.37 2.33.57 3.57.57.55 0 1 .45 1 1V20c0 .55-.45 1-1 1-9.39 0-17-7.61-17-17 0-.55.45-1 1-1h3.5c.55 0 1 .45 1 1 0 1.25.2 2.45.57 3.57.11.35.03.74-.25 1.02l-2.2 2.2z\"/>";

    /// <summary>
    /// The parameters default to empty strings, so a missing value renders an empty text line
    /// rather than failing; EditorRequired only produces a design-time warning.
    /// </summary>
    [Parameter, EditorRequired]
    public string MerchantName { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public string MerchantEmail { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public string MerchantPhone {  get; set; } = string.Empty;

    /// <summary>
    /// Sequence numbers are literals that stay the same between renders, because the diff matches
    /// frames by them; generating them at runtime would break incremental updates.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paperContent =>
        {
            paperContent.OpenComponent<MudGrid>(4);
            paperContent.AddComponentParameter(5, "ChildContent", (RenderFragment)(gridContent =>
            {
                // Each call gets a distinct sequence (6, 7, 8), so the three regions are told
                // apart by their outer frame.
                AddDetailItem(gridContent, 6, BusinessIcon, "Name", MerchantName);
                AddDetailItem(gridContent, 7, EmailIcon, "Email", MerchantEmail);
                AddDetailItem(gridContent, 8, PhoneIcon, "Primary Phone", MerchantPhone);
            }));
            paperContent.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void AddDetailItem(RenderTreeBuilder builder, int sequence, string icon, string label, string value)
    {
        // The region starts a fresh sequence scope for the frames inside it, which is why every
        // item can reuse the same inner numbers.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        // With xs 12 and sm 4, each item spans the full width on the smallest screens and a third
        // of the row from sm up, so all three items fit one row.
        builder.AddComponentParameter(1, "sm", 4);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(itemContent =>
        {
            itemContent.OpenElement(4, "div");
            itemContent.AddAttribute(5, "class", "d-flex mb-4");

            itemContent.OpenComponent<MudAvatar>(6);
            itemContent.AddComponentParameter(7, "Class", "mr-4");
            itemContent.AddComponentParameter(8, "Color", Color.Secondary);
            itemContent.AddComponentParameter(9, "Variant", Variant.Outlined);
            itemContent.AddComponentParameter(10, "Size", Size.Medium);
            itemContent.AddComponentParameter(11, "ChildContent", (RenderFragment)(avatarContent =>
            {
                avatarContent.OpenComponent<MudIcon>(12);
                avatarContent.AddComponentParameter(13, "Icon", icon);
                avatarContent.AddComponentParameter(14, "Color", Color.Secondary);
                avatarContent.AddComponentParameter(15, "Size", Size.Medium);
                avatarContent.CloseComponent();
            }));
            itemContent.CloseComponent();

            // This inner div stacks the label above the value, beside the avatar in the d-flex
            // container.
            itemContent.OpenElement(16, "div");

            itemContent.OpenComponent<MudText>(17);
            itemContent.AddComponentParameter(18, "Class", "fw-bold");
            itemContent.AddComponentParameter(19, "Typo", Typo.subtitle1);
            itemContent.AddComponentParameter(20, "ChildContent", (RenderFragment)(labelContent =>
            {
                labelContent.AddContent(21, label);
            }));
            itemContent.CloseComponent();

            itemContent.OpenComponent<MudText>(22);
            itemContent.AddComponentParameter(23, "Typo", Typo.body1);
            itemContent.AddComponentParameter(24, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(25, value);
            }));
            itemContent.CloseComponent();

            // These close the text div and then the d-flex div, in the reverse of the order they
            // were opened.
            itemContent.CloseElement();
            itemContent.CloseElement();
        }));
        builder.CloseComponent();
        // The component is closed before the region because frames must close in the reverse of
        // their opening order.
        builder.CloseRegion();
    }
}
