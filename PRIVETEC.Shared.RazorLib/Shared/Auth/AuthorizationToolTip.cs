/*
 * Wraps ChildContent in a MudTooltip whose popup lists the roles needed for the wrapped element,
 * each on its own red line. The list comes from Roles when that array is set, and from the single
 * Role otherwise. RequiresAll changes only the wording between "all" and "any" and checks nothing
 * itself. The popup sits to the right by default, and its 300 pixel width limit makes long role
 * descriptions wrap.
 */
namespace PRIVETEC.Shared.RazorLib.Shared.Auth
{
    public class AuthorizationToolTip<TRole> : global::Microsoft.AspNetCore.Components.ComponentBase where TRole : System.Enum
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudTooltip>(0);
            __builder.AddComponentParameter(1, "Arrow", true);
            // A null Placement falls back to Right; passing Placement.Top, for example, moves the
            // popup above the element.
            __builder.AddComponentParameter(2, "Placement", (Placement.GetValueOrDefault(global::MudBlazor.Placement.Right)));
            __builder.AddAttribute(3, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "class", "pa-1");
                __builder2.AddAttribute(6, "style", "max-width: 300px;");
                __builder2.OpenComponent<global::MudBlazor.MudText>(7);
                __builder2.AddComponentParameter(8, "Typo", global::MudBlazor.Typo.body1);
                __builder2.AddComponentParameter(9, "Class", "mb-3 pt-1");
                __builder2.AddComponentParameter(10, "Align", global::MudBlazor.Align.Left);
                __builder2.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(12, "\n                Requires ");
                    // Only this word changes: with RequiresAll true the heading reads "Requires
                    // all of the following role(s):", and otherwise "Requires any".
                    __builder3.AddContent(13, RequiresAll ? "all" : "any");
                    __builder3.AddMarkupContent(14, "\n                of the following role(s):\n            ");
                }
                ));
                __builder2.CloseComponent();
                // A non-null Roles wins over Role even when it is empty, and then the popup shows
                // the heading with no roles under it.
                if (Roles != null)
                {
                    foreach (var role in Roles)
                    {
                        // Sequence numbers mark source positions for Blazor's diffing, so each
                        // pass of the loop reuses 15 to 23 instead of taking new numbers.
                        __builder2.OpenComponent<global::MudBlazor.MudText>(15);
                        __builder2.AddComponentParameter(16, "Class", "pr-12");
                        __builder2.AddComponentParameter(17, "Typo", global::MudBlazor.Typo.body2);
                        __builder2.AddComponentParameter(18, "Color", global::MudBlazor.Color.Error);
                        __builder2.AddComponentParameter(19, "Align", global::MudBlazor.Align.Left);
                        __builder2.AddComponentParameter(20, "GutterBottom", true);
                        __builder2.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddMarkupContent(22, "\n                        - ");
                            // Each role is shown through EnumExtensions.Description, not through
                            // the enum's own ToString.
                            __builder3.AddContent(23, global::PRIVETEC.Shared.Extensions.EnumExtensions.Description(role));
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                else
                {
                    // With no Roles array the single Role is listed. If Role was never set it
                    // holds default(TRole), and that value is what gets described.
                    __builder2.OpenComponent<global::MudBlazor.MudText>(24);
                    __builder2.AddComponentParameter(25, "Class", "pr-12");
                    __builder2.AddComponentParameter(26, "Typo", global::MudBlazor.Typo.body2);
                    __builder2.AddComponentParameter(27, "Color", global::MudBlazor.Color.Error);
                    __builder2.AddComponentParameter(28, "Align", global::MudBlazor.Align.Left);
                    __builder2.AddComponentParameter(29, "GutterBottom", true);
                    __builder2.AddAttribute(30, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(31, "\n                    - ");
                        __builder3.AddContent(32, global::PRIVETEC.Shared.Extensions.EnumExtensions.Description(Role));
                    }
                    ));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }
            ));
            __builder.AddAttribute(33, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // ChildContent is the element the user hovers over to open the popup.
                // EditorRequired makes the editor warn when it is left out.
                __builder2.AddContent(34, ChildContent);
            }
            ));
            __builder.CloseComponent();
        }

        [global::Microsoft.AspNetCore.Components.Parameter]
        [global::Microsoft.AspNetCore.Components.EditorRequired]
        public global::Microsoft.AspNetCore.Components.RenderFragment ChildContent { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public TRole[] Roles { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public TRole Role { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public global::MudBlazor.Placement? Placement { get; set; }

        /// <summary>
        /// Only picks the word shown in the popup; it grants and hides nothing.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        public bool RequiresAll { get; set; }
    }
}
