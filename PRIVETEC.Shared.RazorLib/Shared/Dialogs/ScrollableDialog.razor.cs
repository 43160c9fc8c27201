/*
 * Wraps MudDialog so its body scrolls vertically inside a box capped at 75% of the viewport
 * height, with horizontal overflow hidden. Title and body fragments are passed straight through.
 * The two branches differ only in whether DialogActions is handed to MudDialog.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Dialogs;

public class ScrollableDialog : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // When DialogActions is null, the else branch leaves the attribute out entirely instead of
        // passing a fragment that renders a null.
        if (DialogActions != null)
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(0);
            __builder.AddAttribute(1, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.AddContent(2, TitleContent);
            }
            ));
            __builder.AddAttribute(3, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenElement(4, "div");
                // pr-5 paired with mr-n5 adds right padding and pulls the box back by the same
                // amount. The scrollbar sits in that gutter without narrowing the dialog content.
                __builder2.AddAttribute(5, "class", "ma-0 pa-0 pr-5 mr-n5");
                // max-height in vh is what bounds the box; once content is taller, overflow-y:
                // auto makes only this div scroll.
                __builder2.AddAttribute(6, "style", "height: 100%; max-height: 75vh; overflow-y: auto; overflow-x: hidden;");
                __builder2.AddContent(7, DialogContent);
                __builder2.CloseElement();
            }
            ));
            __builder.AddAttribute(8, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.AddContent(9, DialogActions);
            }
            ));
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(10);
            __builder.AddAttribute(11, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.AddContent(12, TitleContent);
            }
            ));
            __builder.AddAttribute(13, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenElement(14, "div");
                __builder2.AddAttribute(15, "class", "ma-0 pa-0 pr-5 mr-n5");
                __builder2.AddAttribute(16, "style", "height: 100%; max-height: 75vh; overflow-y: auto; overflow-x: hidden;");
                __builder2.AddContent(17, DialogContent);
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
        }
    }

    /// <summary>
    /// Rendered inside MudDialog's title area through a wrapping fragment, in both branches.
    /// </summary>
    [Parameter] public RenderFragment TitleContent { get; set; }

    [Parameter] public RenderFragment DialogContent { get; set; }

    /// <summary>
    /// Its null or non-null value chooses the render branch, not just the content.
    /// </summary>
    [Parameter] public RenderFragment DialogActions { get; set; }
} 
