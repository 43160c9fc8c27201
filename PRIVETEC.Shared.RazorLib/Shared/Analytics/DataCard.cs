/*
 * Renders a MudPaper card with a small subtitle heading that shows Title and a larger MudText
 * below it that shows Data, so the two read as a labelled figure. Typo sets the style of the
 * figure and falls back to h4 when unset. RefreshComponent lets a parent holding a reference to
 * the card ask for a redraw.
 */
namespace PRIVETEC.Shared.RazorLib.Shared.Analytics
{
    public class DataCard : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Class pa-6 gives inner padding and Elevation 8 a raised shadow; both are fixed, so
            // callers cannot change the card's frame.
            __builder.OpenComponent<global::MudBlazor.MudPaper>(0);
            __builder.AddComponentParameter(1, "Class", "pa-6");
            __builder.AddComponentParameter(2, "Elevation", 8);
            __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudText>(4);
                __builder2.AddComponentParameter(5, "Typo", global::MudBlazor.Typo.subtitle1);
                __builder2.AddComponentParameter(6, "GutterBottom", true);
                __builder2.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Title is added as text rather than markup, so any HTML in it is encoded and
                    // shows literally.
                    __builder3.AddContent(8, Title);
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudText>(10);
                // A null Typo becomes h4 here, so leaving the parameter off shows Data at h4 size,
                // while passing Typo.h6 shows it smaller.
                __builder2.AddComponentParameter(11, "Typo", (Typo.GetValueOrDefault(global::MudBlazor.Typo.h4)));
                __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(13, Data);
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        [global::Microsoft.AspNetCore.Components.Parameter]
        [global::Microsoft.AspNetCore.Components.EditorRequired]
        public string Title { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        [global::Microsoft.AspNetCore.Components.EditorRequired]
        public string Data { get; set; }

        [global::Microsoft.AspNetCore.Components.Parameter]
        public global::MudBlazor.Typo? Typo { get; set; }

        /// <summary>
        /// StateHasChanged only queues a render of this card. A caller on a thread other than the
        /// renderer's must wrap the call in InvokeAsync.
        /// </summary>
        public void RefreshComponent()
        {
            StateHasChanged();
        }
    }
}
