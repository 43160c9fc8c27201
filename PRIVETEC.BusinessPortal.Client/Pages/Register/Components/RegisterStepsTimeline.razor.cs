/*
 * Shows registration progress as a horizontal MudTimeline with one item per step, highlighting
 * whichever step equals the RegistrationStep parameter. BuildRenderTree lists the steps in order,
 * and RenderStep draws each one, asking the four Get helpers for dot and label styling. Each
 * helper compares only for equality. Every non-current step therefore looks the same, whether it
 * comes before or after the current one.
 */
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
using PRIVETEC.Shared.Extensions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Register.Components;

public class RegisterStepsTimeline : FluxorComponent
{
    /// <summary>
    /// The step to highlight; EditorRequired only makes the Razor compiler warn when a parent omits
    /// it, and an unset value is the enum's default.
    /// </summary>
    [Parameter, EditorRequired]
    public RegistrationStep RegistrationStep { get; set; }

    /// <summary>
    /// For example, with RegistrationStep set to BusinessInfo, the LoginInfo item gets Default
    /// color, Filled variant, Small size and body2 text, while BusinessInfo gets Primary, Outlined,
    /// Medium and subtitle2.
    /// </summary>
    public Color GetDotColor(RegistrationStep step)
        => RegistrationStep == step ? Color.Primary : Color.Default;
    
    public Variant GetDotVariant(RegistrationStep step)
        => RegistrationStep == step ? Variant.Outlined : Variant.Filled;
 
    public Size GetDotSize(RegistrationStep step)
        => RegistrationStep == step ? Size.Medium : Size.Small;
    
    public Typo GetTimelineTypo(RegistrationStep step)
        => RegistrationStep == step ? Typo.subtitle2 : Typo.body2;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTimeline>(0);
        builder.AddComponentParameter(1, "Class", "pb-4");
        builder.AddComponentParameter(2, "TimelineOrientation", TimelineOrientation.Horizontal);
        builder.AddComponentParameter(3, "TimelinePosition", TimelinePosition.Start);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
        {
            // The order of these calls fixes the order of items on the timeline; a new step needs
            // its own call and an unused sequence number.
            RenderStep(content, 0, RegistrationStep.LoginInfo);
            RenderStep(content, 1, RegistrationStep.BusinessInfo);
        }));
        builder.CloseComponent();
    }

    private void RenderStep(RenderTreeBuilder builder, int sequence, RegistrationStep step)
    {
        // The region lets the inner numbers restart at 0 for each step without colliding between
        // items.
        builder.OpenRegion(sequence);

        builder.OpenComponent<MudTimelineItem>(0);
        builder.AddComponentParameter(1, "Color", GetDotColor(step));
        builder.AddComponentParameter(2, "Variant", GetDotVariant(step));
        builder.AddComponentParameter(3, "Size", GetDotSize(step));
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "ItemContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", GetTimelineTypo(step));
            // The label reuses the dot color, so the current step's text also appears in the
            // primary color.
            item.AddComponentParameter(2, "Color", GetDotColor(step));
            item.AddComponentParameter(3, "Align", Align.Center);
            // The visible label is whatever EnumExtensions.Description returns for the step.
            item.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, EnumExtensions.Description(step))));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseRegion();
    }
}
