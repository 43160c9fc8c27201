/*
 * Renders a read-only admin view of one business user by writing the Blazor render tree by hand
 * with MudBlazor components. It shows a "General Information" heading, a divider and a grid of
 * name, phone and email, then a "User Roles" heading, a divider and a row of role chips, or a
 * fallback message. Each helper wraps its output in a region, so its inner sequence numbers can
 * start at zero without clashing with the caller's. Phone and email are shown as links built by
 * LinkUtilities, while the name is plain text.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Components.BusinessUser;

public class BusinessUserDetails : ComponentBase
{
    /// <summary>
    /// Marked EditorRequired, but a null value is still handled: the component then renders
    /// nothing.
    /// </summary>
    [Parameter, EditorRequired]
    public BusinessUserModel? BusinessUser { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (this.BusinessUser is null)
        {
            return;
        }

        // The child-content lambdas below capture this local, so they use one non-null value fixed
        // at this point.
        var user = this.BusinessUser;

        builder.OpenElement(0, "div");

        AddBoldText(builder, 1, "General Information", Typo.subtitle1);
        AddDivider(builder, 2);

        builder.OpenComponent<MudGrid>(3);
        builder.AddComponentParameter(4, "Class", "mb-12");
        // A child content lambda writes through its own builder, so sequence numbers restart at 0
        // inside it.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid =>
        {
            AddItem(grid, 0, "Name", PlainValue(user.FullName));
            AddItem(grid, 1, "Phone", LinkValue(LinkUtilities.Tel(user.Phone), user.Phone));
            AddItem(grid, 2, "Email", LinkValue(LinkUtilities.MailTo(user.Email), user.Email));
        }));
        builder.CloseComponent();

        AddBoldText(builder, 6, "User Roles", Typo.subtitle1);
        AddDivider(builder, 7);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "d-flex flex-wrap align-center mb-12");
        // When Roles is null, `?.Count > 0` is false, so a null list and an empty list both show
        // the fallback text.
        if (user.Roles?.Count > 0)
        {
            foreach (var role in user.Roles ?? new List<AuthRole>())
            {
                // Each pass of the loop reuses sequences 10 to 14, as Blazor expects for repeated
                // content; no key is set, so chips are matched by position.
                builder.OpenComponent<MudChip<string>>(10);
                builder.AddComponentParameter(11, "Color", Color.Primary);
                builder.AddComponentParameter(12, "Variant", Variant.Filled);
                builder.AddComponentParameter(13, "Label", true);
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, role.Description())));
                builder.CloseComponent();
            }
        }
        else
        {
            AddBoldText(builder, 15, "User does not have any roles", Typo.body1);
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Wrapping the output in a region lets each call take a single sequence number from the
    /// caller, even though it emits inner frames numbered 0 to 3.
    /// </summary>
    private static void AddBoldText(RenderTreeBuilder builder, int sequence, string text, Typo typo)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "fw-bold");
        builder.AddComponentParameter(2, "Typo", typo);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// In MudGrid's 12-column layout, md 6 and xs 12 give two items per row on medium and wider
    /// screens and one item per row on small screens.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, string label, RenderFragment value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 6);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            AddBoldText(item, 0, label, Typo.subtitle1);
            item.AddContent(1, value);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static RenderFragment PlainValue(string? text) => builder =>
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    };

    /// <summary>
    /// Href and text are passed separately, so the link shows the raw phone number or email while
    /// its target is the value LinkUtilities produced.
    /// </summary>
    private static RenderFragment LinkValue(string? href, string? text) => builder =>
    {
        builder.OpenComponent<MudLink>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body1);
        builder.AddComponentParameter(2, "Href", href);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    };
}
