/*
 * Renders a grid cell holding a large filled button, with the caller's content as its label plus
 * an icon, then emits a style block for the menu-area-button classes it uses. Click runs the
 * synchronous OnClick first and then awaits OnClickAsync, each only when it is set. Link is passed
 * through as the button's Href, and Disabled as its disabled state.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Navigation.MenuArea;

public class TileButton : ComponentBase
{
    /// <summary>
    /// Raw SVG path markup handed to MudIcon as its Icon value.
    /// </summary>
    private const string ArrowIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16.01 11H4v2h12.01v3L20 12l-3.99-4z\"/>";

    /// <summary>
    /// CSS for the classes set on the button, label and icon; it is emitted after the grid item on
    /// every render, so each tile adds its own copy.
    /// </summary>
    private const string Styles = "<style>\n    .menu-area-button {\n        height: 100%;\n        display: flex;\n        justify-content: left;\n        align-items: start;\n        text-align: left;\n        min-height: 110px;\n    }\n    \n        .menu-area-button span {\n            height: 100%;\n        }\n    \n        .menu-area-button .menu-area-button-label {\n            height: 100%;\n            max-width: 60%;\n        }\n    \n        .menu-area-button .menu-area-button-icon {\n            margin-left: auto;\n            margin-top: auto;\n        }\n</style>";

    [Parameter] public bool Disabled { get; set; }
    
    [Parameter] public string StartIcon { get; set; }

    [Parameter] public string Link { get; set; }
    
    [Parameter] public Action OnClick { get; set; }
    
    [Parameter] public Func<Task> OnClickAsync { get; set; }
    
    [Parameter] public string DisabledReason { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    public async Task Click()
    {
        // With both callbacks set, OnClick finishes before OnClickAsync starts; with neither set,
        // a click does nothing here.
        OnClick?.Invoke();
        
        if (OnClickAsync != null)
            await OnClickAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        // Breakpoints: one tile per row on xs (12 of 12 columns), two on sm (6), and four from md
        // up (3).
        builder.AddComponentParameter(1, "md", 3);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudButton>(5);
            item.AddComponentParameter(6, "Class", "menu-area-button");
            item.AddComponentParameter(7, "FullWidth", true);
            item.AddComponentParameter(8, "StartIcon", StartIcon);
            item.AddComponentParameter(9, "Variant", Variant.Filled);
            item.AddComponentParameter(10, "Color", Color.Secondary);
            item.AddComponentParameter(11, "DropShadow", false);
            // Wrapping Click in an EventCallback bound to this component lets it re-render after
            // the async handler completes.
            item.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            item.AddComponentParameter(13, "Href", Link);
            item.AddComponentParameter(14, "Disabled", Disabled);
            item.AddAttribute(15, "ChildContent", (RenderFragment)(button =>
            {
                button.OpenComponent<MudElement>(16);
                button.AddComponentParameter(17, "Class", "menu-area-button-label");
                button.AddAttribute(18, "ChildContent", (RenderFragment)(label => label.AddContent(19, ChildContent)));
                button.CloseComponent();
                button.AddMarkupContent(20, "\n        ");
                button.OpenComponent<MudIcon>(21);
                // This class sets auto margins that push the icon to the right and bottom of the
                // button, away from the label.
                button.AddComponentParameter(22, "Class", "menu-area-button-icon");
                button.AddComponentParameter(23, "Icon", ArrowIcon);
                button.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(24, "\n\n\n\n");
        builder.AddMarkupContent(25, Styles);
    }
}
