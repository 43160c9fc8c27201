/*
 * Wraps any child content in an arrowed MudTooltip whose popup explains which roles an action
 * needs. The render tree has three parts: the outer tooltip, a heading that says "all" or "any"
 * depending on RequiresAll, and one red line per role showing that role's Description() text. When
 * Roles is set it drives the list, and the single Role value supplies the one line only when Roles
 * is null. The component only describes the roles and performs no role check of its own.
 */
using System;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.Client.Shared.Auth;

public class AuthTooltip : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// Takes precedence over Role, so an empty array still wins and yields the heading with no role
    /// lines.
    /// </summary>
    [Parameter] public AuthRole[] Roles { get; set; }
    [Parameter] public AuthRole? Role { get; set; }
    [Parameter] public Placement? Placement { get; set; }
    [Parameter] public bool RequiresAll { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTooltip>(0);
        builder.AddComponentParameter(1, "Arrow", true);
        // A null Placement falls back to Placement.End, so callers that set nothing get the
        // tooltip on the end side.
        builder.AddComponentParameter(2, "Placement", Placement.GetValueOrDefault(MudBlazor.Placement.End));
        builder.AddAttribute(3, "TooltipContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenElement(4, "div");
            tooltip.AddAttribute(5, "class", "pa-1");
            tooltip.AddAttribute(6, "style", "max-width: 300px;");

            tooltip.OpenComponent<MudText>(7);
            tooltip.AddComponentParameter(8, "Typo", Typo.body1);
            tooltip.AddComponentParameter(9, "Class", "mb-3 pt-1");
            tooltip.AddComponentParameter(10, "Align", Align.Left);
            tooltip.AddAttribute(11, "ChildContent", (RenderFragment)(heading =>
            {
                heading.AddMarkupContent(12, "\n                Requires ");
                // RequiresAll only changes this word; for example, true renders "Requires all of
                // the following role(s):".
                heading.AddContent(13, RequiresAll ? "all" : "any");
                heading.AddMarkupContent(14, "\n                of the following role(s):\n            ");
            }));
            tooltip.CloseComponent();

            if (Roles != null)
            {
                // Every role reuses sequence numbers 15 to 23 because Blazor diffs by source
                // position, and the else branch therefore needs its own range, 24 to 32.
                foreach (var role in Roles)
                {
                    tooltip.OpenComponent<MudText>(15);
                    tooltip.AddComponentParameter(16, "Class", "pr-12");
                    tooltip.AddComponentParameter(17, "Typo", Typo.body2);
                    tooltip.AddComponentParameter(18, "Color", Color.Error);
                    tooltip.AddComponentParameter(19, "Align", Align.Left);
                    tooltip.AddComponentParameter(20, "GutterBottom", true);
                    tooltip.AddAttribute(21, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddMarkupContent(22, "\n                        - ");
                        text.AddContent(23, ((Enum)role).Description());
                    }));
                    tooltip.CloseComponent();
                }
            }
            else
            {
                tooltip.OpenComponent<MudText>(24);
                tooltip.AddComponentParameter(25, "Class", "pr-12");
                tooltip.AddComponentParameter(26, "Typo", Typo.body2);
                tooltip.AddComponentParameter(27, "Color", Color.Error);
                tooltip.AddComponentParameter(28, "Align", Align.Left);
                tooltip.AddComponentParameter(29, "GutterBottom", true);
                tooltip.AddAttribute(30, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(31, "\n                    - ");
                    text.AddContent(32, ((Enum)Role).Description());
                }));
                tooltip.CloseComponent();
            }

            tooltip.CloseElement();
        }));
        // The caller's content is what the user hovers over to open the tooltip.
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(content => content.AddContent(34, ChildContent)));
        builder.CloseComponent();
    }
}
