/*
 * Right-anchored temporary MudDrawer with a header slot and a scrollable content area. The parent
 * can bind its open state two-way through Open and OpenChanged. The field _open holds that state.
 * MudDrawer reports changes through its OpenChanged, which writes the Open property, and the
 * setter passes a real change back to the parent. Width defaults to 100% and maximum width to
 * 600px when they are not given.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.Drawers;

public class Drawer : ComponentBase
{
    private bool _open;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudDrawer>(0);
        // Reads the field directly so rendering does not go through the setter and raise
        // OpenChanged.
        __builder.AddComponentParameter(1, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this._open));
        __builder.AddComponentParameter(2, "Fixed", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(3, "Anchor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Anchor>(global::MudBlazor.Anchor.End));
        __builder.AddComponentParameter(4, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(8));
        __builder.AddComponentParameter(5, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.DrawerVariant>(global::MudBlazor.DrawerVariant.Temporary));
        __builder.AddComponentParameter(6, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.DrawerWidth));
        __builder.AddComponentParameter(7, "Style", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.DrawerStyle));
        // Changes coming from MudDrawer go through the Open setter rather than _open, so the
        // parent's OpenChanged is raised for them.
        __builder.AddComponentParameter(8, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, new global::System.Action<bool>((bool open) =>
        {
            this.Open = open;
        }))));
        __builder.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudDrawerHeader>(10);
            __builder2.AddComponentParameter(11, "Class", "mb-3 pl-4");
            __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => __builder3.AddContent(13, this.HeaderContent)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\n    ");
            __builder2.OpenElement(15, "div");
            __builder2.AddAttribute(16, "class", "px-4 pb-6 h-100");
            __builder2.AddAttribute(17, "style", "overflow-y: auto");
            __builder2.AddContent(18, this.DrawerContent);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }

    [Parameter] public EventCallback<bool> OpenChanged { get; set; }

    [Parameter]
    public bool Open
    {
        get => _open;
        set
        {
            // An equal value returns early, so the parent echoing back a value it just received
            // does not raise OpenChanged again.
            if (_open == value)
            {
                return;
            }

            _open = value;
            OpenChanged.InvokeAsync(value);
        }
    }

    [Parameter] public string Width { get; set; }

    /// <summary>
    /// A CSS length written into the style attribute as is, e.g. "80vw" becomes "max-width: 80vw;".
    /// </summary>
    [Parameter] public string MaxWidth { get; set; }

    [Parameter] public RenderFragment HeaderContent { get; set; }

    [Parameter] public RenderFragment DrawerContent { get; set; }

    /// <summary>
    /// Blank or null Width becomes "100%", so the drawer fills the available width up to the
    /// max-width cap.
    /// </summary>
    private string DrawerWidth => !string.IsNullOrWhiteSpace(Width) ? Width : "100%";

    /// <summary>
    /// Example: MaxWidth null or "  " gives "max-width: 600px;", so a default 100% drawer is still
    /// capped at 600px.
    /// </summary>
    private string DrawerStyle => !string.IsNullOrWhiteSpace(MaxWidth) ? $"max-width: {MaxWidth};" : "max-width: 600px;";
} 
