/*
 * Renders a fixed 401 page inside a small-width MudContainer: a centered h4 heading and a centered
 * paragraph pointing the user to a support email link or their administrator. It takes no
 * parameters and holds no state, so it renders the same output every time.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Auth
{
    public class UserNotAuthorized : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // MaxWidth.Small narrows the column and the mt-16 class adds top margin, placing the
            // message well below the top of the page.
            __builder.OpenComponent<MudContainer>(0);
            __builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Small);
            __builder.AddComponentParameter(2, "Class", "mt-16");
            __builder.AddComponentParameter(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudText>(4);
                __builder2.AddComponentParameter(5, "Typo", Typo.h4);
                __builder2.AddComponentParameter(6, "Align", Align.Center);
                __builder2.AddComponentParameter(7, "Class", "mb-5");
                __builder2.AddComponentParameter(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(9, "Error 401: User Not Authorized");
                }
                ));
                __builder2.CloseComponent();
                // This whitespace markup keeps the spacing between the heading and the paragraph.
                __builder2.AddMarkupContent(10, "\n    ");
                __builder2.OpenComponent<MudText>(11);
                __builder2.AddComponentParameter(12, "Typo", Typo.body1);
                __builder2.AddComponentParameter(13, "Align", Align.Center);
                __builder2.AddComponentParameter(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(15, "\n        It looks like you're not authorized to see this page, if you think this is an error, please send us an email at\n        ");
                    __builder3.OpenComponent<MudLink>(16);
                    // The mailto Href and the visible link text are separate literals, so changing
                    // the support address means editing both.
                    __builder3.AddComponentParameter(17, "Href", "mailto:support@helpdesk.example");
                    __builder3.AddComponentParameter(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(19, "support@helpdesk.example");
                    }
                    ));
                    __builder3.CloseComponent();
                    // Continues the same paragraph after the link, so the sentence reads across
                    // the three content pieces.
                    __builder3.AddMarkupContent(20, " or have your administrator add the\n        proper permissions to your account.\n    ");
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
