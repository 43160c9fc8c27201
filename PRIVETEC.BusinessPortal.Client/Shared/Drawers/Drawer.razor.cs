/*
 * Wraps a fixed, temporary MudDrawer anchored on the end side, with a header slot and a scrolling
 * body, and supports two-way binding of Open. MudDrawer's OpenChanged writes back through the Open
 * setter. The setter stores the value and forwards it to this component's own OpenChanged only
 * when the value actually changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Drawers;

public class Drawer : ComponentBase
{
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    [Parameter]
    public bool Open 
    { 
        get { return _open; }
        set
        {
            // Ignoring unchanged values stops the parent's echo of the same value through the
            // parameter from raising OpenChanged again.
            if (_open == value)
                return;

            _open = value;
            OpenChanged.InvokeAsync(value);
        }
    }

    [Parameter]
    public string Width { get; set; }

    [Parameter]
    public string MaxWidth { get; set; }

    [Parameter]
    public RenderFragment HeaderContent { get; set; }
    
    [Parameter]
    public RenderFragment DrawerContent { get; set; }

    private bool _open;

    /// <summary>
    /// A blank or whitespace Width falls back to full width.
    /// </summary>
    private string _width => !string.IsNullOrWhiteSpace(Width) ? Width : "100%";
    
    /// <summary>
    /// MaxWidth becomes inline CSS, so "400px" gives "max-width: 400px;"; a blank value falls back
    /// to 600px.
    /// </summary>
    private string _style => !string.IsNullOrWhiteSpace(MaxWidth) ? $"max-width: {MaxWidth};" : "max-width: 600px;";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDrawer>(0);
        // The drawer reads the backing field, which the Open setter keeps current.
        builder.AddComponentParameter(1, "Open", _open);
        builder.AddComponentParameter(2, "Fixed", true);
        builder.AddComponentParameter(3, "Anchor", Anchor.End);
        builder.AddComponentParameter(4, "Elevation", 8);
        builder.AddComponentParameter(5, "Variant", DrawerVariant.Temporary);
        builder.AddComponentParameter(6, "Width", _width);
        builder.AddComponentParameter(7, "Style", _style);
        builder.AddComponentParameter(8, "OpenChanged", EventCallback.Factory.Create<bool>(this, open => Open = open));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(drawer =>
        {
            drawer.OpenComponent<MudDrawerHeader>(10);
            drawer.AddComponentParameter(11, "Class", "mb-3 pl-4");
            drawer.AddAttribute(12, "ChildContent", (RenderFragment)(header => header.AddContent(13, HeaderContent)));
            drawer.CloseComponent();
            drawer.AddMarkupContent(14, "\n    ");
            drawer.OpenElement(15, "div");
            drawer.AddAttribute(16, "class", "px-4 pb-6 h-100");
            drawer.AddAttribute(17, "style", "overflow-y: auto");
            drawer.AddContent(18, DrawerContent);
            drawer.CloseElement();
        }));
        builder.CloseComponent();
    }
}
