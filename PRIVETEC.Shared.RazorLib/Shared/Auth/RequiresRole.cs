/*
 * Renders the message a denied user sees: a notice that the area is not authorized, a line asking
 * them to get all or any of the listed roles from their administrator, and then the roles in bold.
 * Roles and Role arrive by cascade, normally from an enclosing AuthorizationView, while
 * RequiresAll and MessageLayout are plain parameters. Only the Full layout draws anything; with
 * Basic the component renders empty.
 */
namespace PRIVETEC.Shared.RazorLib.Shared.Auth
{
    public class RequiresRole<TRole> : global::Microsoft.AspNetCore.Components.ComponentBase where TRole : System.Enum
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // MessageLayout defaults to Full, the enum's zero value, so callers such as
            // AuthorizationView that never set it get the whole message.
            if (MessageLayout == MessageStyle.Full)
            {
                // MaxWidth Medium with pa-8 keeps the message to a padded column of medium width.
                __builder.OpenComponent<global::MudBlazor.MudContainer>(0);
                __builder.AddComponentParameter(1, "Class", "pa-8");
                __builder.AddComponentParameter(2, "MaxWidth", global::MudBlazor.MaxWidth.Medium);
                __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<global::MudBlazor.MudAlert>(4);
                    __builder2.AddComponentParameter(5, "Severity", global::MudBlazor.Severity.Normal);
                    __builder2.AddComponentParameter(6, "NoIcon", true);
                    __builder2.AddComponentParameter(7, "Class", "mb-3");
                    __builder2.AddAttribute(8, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenElement(9, "div");
                        __builder3.AddAttribute(10, "class", "d-flex");
                        __builder3.OpenComponent<global::MudBlazor.MudIcon>(11);
                        // Icon takes SVG path markup that MudIcon draws directly, not an icon
                        // name.
                        __builder3.AddComponentParameter(12, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                        __builder3.AddComponentParameter(13, "Color", global::MudBlazor.Color.Default);
                        __builder3.AddComponentParameter(14, "Class", "mr-2 my-auto");
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(15, "\n                ");
                        __builder3.OpenComponent<global::MudBlazor.MudText>(16);
                        __builder3.AddComponentParameter(17, "Typo", global::MudBlazor.Typo.h6);
                        __builder3.AddComponentParameter(18, "Class", "my-auto");
                        __builder3.AddAttribute(19, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddMarkupContent(20, "\n                    You are not authorized to access this area\n                ");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(21, "\n        ");
                    __builder2.OpenComponent<global::MudBlazor.MudText>(22);
                    __builder2.AddComponentParameter(23, "Typo", global::MudBlazor.Typo.body1);
                    __builder2.AddComponentParameter(24, "Class", "mb-3");
                    __builder2.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(26, "\n            To access this area, you will need to contact your\n            administrator to receive ");
                        // Follows the same rule as the tooltip: RequiresAll true gives "receive
                        // all of the following role(s)", and false gives "any".
                        __builder3.AddContent(27, RequiresAll ? "all" : "any");
                        __builder3.AddMarkupContent(28, " of the following role(s):\n        ");
                    }
                    ));
                    __builder2.CloseComponent();
                    // A cascaded Roles array takes the place of Role even when it is empty, and a
                    // null array sends control to the single-Role path.
                    if (Roles != null)
                    {
                        foreach (var role in Roles)
                        {
                            // Each role gets its own bold line starting with "- ". Positions 29 to
                            // 34 are reused on every pass so the diff can track the loop items.
                            __builder2.OpenComponent<global::MudBlazor.MudText>(29);
                            __builder2.AddComponentParameter(30, "Typo", global::MudBlazor.Typo.body1);
                            __builder2.AddAttribute(31, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenElement(32, "b");
                                __builder3.AddContent(33, "- ");
                                __builder3.AddContent(34, global::PRIVETEC.Shared.Extensions.EnumExtensions.Description(role));
                                __builder3.CloseElement();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                    }
                    else
                    {
                        __builder2.OpenComponent<global::MudBlazor.MudText>(35);
                        __builder2.AddComponentParameter(36, "Typo", global::MudBlazor.Typo.body1);
                        __builder2.AddAttribute(37, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenElement(38, "b");
                            __builder3.AddContent(39, "- ");
                            // With no Role cascaded the value is default(TRole). The null test
                            // guards the Description call and leaves only "- " when Role is null.
                            __builder3.AddContent(40, Role != null ? global::PRIVETEC.Shared.Extensions.EnumExtensions.Description(Role) : null);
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

        /// <summary>
        /// Filled by type from a CascadingValue&lt;TRole[]&gt; above, such as AuthorizationView's,
        /// and null outside any such cascade.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.CascadingParameter]
        public TRole[] Roles { get; set; }

        /// <summary>
        /// Matched by the type TRole and read only when Roles is null.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.CascadingParameter]
        public TRole Role { get; set; }

        /// <summary>
        /// Not cascaded, so each caller chooses it; AuthorizationView leaves it at Full.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.Parameter]
        public MessageStyle MessageLayout { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public bool RequiresAll { get; set; }

        /// <summary>
        /// Full = 0 makes Full the default. Basic has no markup of its own, so choosing it hides
        /// the message.
        /// </summary>
        public enum MessageStyle
        {
            Full = 0,
            Basic = 1,
        }
    }
}
