/*
 * Renders the message telling a user which roles they lack, for use as not-authorized content. The
 * role list arrives by cascading value: Roles if an ancestor such as CustomAuthView cascades an
 * array, and Role otherwise. The any/all wording comes from this component's own RequiresAll,
 * which must be set separately to match the check actually made. Only the Full layout produces
 * output.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.BusinessPortal.Client.Shared.Auth
{
    public class RequiresAuthRole : ComponentBase
    {
        /// <summary>
        /// Matched by type against an ancestor CascadingValue&lt;AuthRole[]&gt;. It stays null when
        /// none exists or the cascaded value is null, which sends rendering to the single-Role
        /// branch.
        /// </summary>
        [CascadingParameter] public AuthRole[] Roles { get; set; }
        /// <summary>
        /// Read only when Roles is null.
        /// </summary>
        [CascadingParameter] public AuthRole? Role    { get; set; }

        [Parameter] public MessageStyle MessageLayout { get; set; } = MessageStyle.Full;
        /// <summary>
        /// Changes only the word "all" or "any" in the message; it checks no roles itself.
        /// </summary>
        [Parameter] public bool RequiresAll {get;set;} = false;
        /// <summary>
        /// Basic produces no output, because BuildRenderTree has a branch only for Full.
        /// </summary>
        public enum MessageStyle
        {
            Full,
            Basic
        }
        /// <summary>
        /// Each sequence number passed to the builder identifies a source position for the
        /// renderer's diff, so each must stay unique and fixed when markup is added or moved.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if(MessageLayout == MessageStyle.Full)
            {
                __builder.OpenComponent<MudContainer>(0);
                __builder.AddComponentParameter(1, "Class", "pa-8");
                __builder.AddComponentParameter(2, "MaxWidth", MaxWidth.Small);
                __builder.AddComponentParameter(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<MudAlert>(4);
                    __builder2.AddComponentParameter(5, "Severity", Severity.Error);
                    __builder2.AddComponentParameter(6, "NoIcon", true);
                    __builder2.AddComponentParameter(7, "Class", "mb-3");
                    __builder2.AddComponentParameter(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenElement(9, "div");
                        __builder3.AddAttribute(10, "class", "d-flex");
                        __builder3.OpenComponent<MudIcon>(11);
                        // MudIcon takes raw SVG path markup here instead of a named icon constant.
                        __builder3.AddComponentParameter(12, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                        __builder3.AddComponentParameter(13, "Color", Color.Error);
                        __builder3.AddComponentParameter(14, "Class", "mr-2 my-auto");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(15, "\n                ");
                        __builder3.OpenComponent<MudText>(16);
                        __builder3.AddComponentParameter(17, "Typo", Typo.h6);
                        __builder3.AddComponentParameter(18, "Class", "my-auto");
                        __builder3.AddComponentParameter(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddMarkupContent(20, "\n                    You are not authorized to access this area\n                ");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(21, "\n        ");
                    __builder2.OpenComponent<MudText>(22);
                    __builder2.AddComponentParameter(23, "Typo", Typo.body1);
                    __builder2.AddComponentParameter(24, "Class", "mb-3");
                    __builder2.AddComponentParameter(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(26, "\n            To access this area, you will need to contact your\n            administrator to receive ");
                        __builder3.AddContent(27, RequiresAll ? "all" : "any");
                        __builder3.AddMarkupContent(28, " of the following role(s):\n        ");
                    }
                    ));
                    __builder2.CloseComponent();
                    // Roles takes precedence over Role, the same order CustomAuthView uses when
                    // building its role string.
                    if (Roles is not null)
                    {
                        // Writes one bold line per role, as "- " followed by the role's
                        // Description(); an empty array lists nothing. Reusing sequence numbers 29
                        // to 34 in every iteration is allowed, since they mark the source
                        // position, not the item.
                        foreach (var role in Roles)
                        {
                            __builder2.OpenComponent<MudText>(29);
                            __builder2.AddComponentParameter(30, "Typo", Typo.body1);
                            __builder2.AddComponentParameter(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenElement(32, "b");
                                __builder3.AddContent(33, "- ");
                                __builder3.AddContent(34, role.Description());
                                __builder3.CloseElement();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                    }
                    else
                    {
                        // Falls back to the single cascaded Role when no array was cascaded.
                        __builder2.OpenComponent<MudText>(35);
                        __builder2.AddComponentParameter(36, "Typo", Typo.body1);
                        __builder2.AddComponentParameter(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenElement(38, "b");
                            __builder3.AddContent(39, "- ");
                            __builder3.AddContent(40, Role.Description());
                            __builder3.CloseElement();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                ));
                __builder.CloseComponent();
            }

        }

    }
}
