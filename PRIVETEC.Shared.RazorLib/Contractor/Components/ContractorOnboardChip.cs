/*
 * Renders a contractor's onboarding status as a colored chip that opens ContractorOnboardDialog
 * for that contractor when clicked. BuildRenderTree picks one of two layouts: when either the
 * blocking or the remaining step list is non-empty, the chip is wrapped in a MudTooltip whose
 * content comes from RenderOnboardSteps; otherwise the same chip is rendered bare. Both chip
 * variants use the same color, label text and click handler, so a change to one usually belongs in
 * the other too.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Contractor.Dialogs;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorOnboardChip : ComponentBase
{
    [Inject] public IDialogService DialogService { get; set; } = null!;

    [Parameter, EditorRequired] public ContractorDto Contractor { get; set; } = null!;
    [Parameter] public Placement? Placement { get; set; }

    /// <summary>
    /// Also the chip's click handler; the dialog gets this component's Contractor under the
    /// parameter name "Contractor", which has to match a parameter on ContractorOnboardDialog.
    /// </summary>
    public void OpenOnboardDialog()
    {
        var dp = new DialogParameters();
        dp.Add("Contractor", Contractor);
        DialogService.Show<ContractorOnboardDialog>("", dp);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // A null Details or null list makes ?.Count null, and null > 0 is false, so BlockingSteps
        // null with RemainingSteps holding 2 items still takes the tooltip branch.
        if (Contractor.Details?.Onboard.BlockingSteps?.Count > 0 || Contractor.Details?.Onboard.RemainingSteps?.Count > 0)
        {
            __builder.OpenComponent<MudTooltip>(0);
            // A null Placement parameter falls back to Placement.Start.
            __builder.AddComponentParameter(1, "Placement", Placement ?? MudBlazor.Placement.Start);
            __builder.AddAttribute(2, "ChildContent", new RenderFragment(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<MudChip<string>>(3);
                tooltipBuilder.AddComponentParameter(4, "Class", "fw-bold");
                tooltipBuilder.AddComponentParameter(5, "Variant", Variant.Filled);
                tooltipBuilder.AddComponentParameter(6, "Size", Size.Small);
                tooltipBuilder.AddComponentParameter(7, "Label", true);
                // Color comes from PayrollChips.OnboardStatus for the status, which is passed as
                // null when Details is null.
                tooltipBuilder.AddComponentParameter(8, "Color", PayrollChips.OnboardStatus(Contractor.Details?.Onboard.Status));
                tooltipBuilder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenOnboardDialog));
                tooltipBuilder.AddAttribute(10, "ChildContent", new RenderFragment(chipBuilder =>
                    chipBuilder.AddContent(11, Contractor.Details?.Onboard.Status.Description())));
                tooltipBuilder.CloseComponent();
            }));
            // Sequence numbers stay distinct across this branch (0–12), RenderOnboardSteps (13–38)
            // and the plain chip (39–47), so Blazor's diff never pairs frames from different
            // branches.
            __builder.AddAttribute(12, "TooltipContent", new RenderFragment(RenderOnboardSteps));
            __builder.CloseComponent();
        }
        else
        {
            // Same chip as in the tooltip branch, under its own sequence range.
            __builder.OpenComponent<MudChip<string>>(39);
            __builder.AddComponentParameter(40, "Class", "fw-bold");
            __builder.AddComponentParameter(41, "Variant", Variant.Filled);
            __builder.AddComponentParameter(42, "Size", Size.Small);
            __builder.AddComponentParameter(43, "Label", true);
            __builder.AddComponentParameter(44, "Color", PayrollChips.OnboardStatus(Contractor.Details?.Onboard.Status));
            __builder.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenOnboardDialog));
            __builder.AddAttribute(46, "ChildContent", new RenderFragment(chipBuilder =>
                chipBuilder.AddContent(47, Contractor.Details?.Onboard.Status.Description())));
            __builder.CloseComponent();
        }
    }

    /// <summary>
    /// Lists blocking steps first, then remaining steps, each under a subtitle heading, inside a
    /// flex column.
    /// </summary>
    private void RenderOnboardSteps(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex flex-column justify-start pa-1");

        if (Contractor.Details?.Onboard.BlockingSteps?.Count > 0)
        {
            builder.OpenComponent<MudText>(15);
            builder.AddComponentParameter(16, "Class", "mr-auto");
            builder.AddComponentParameter(17, "Typo", Typo.subtitle2);
            builder.AddAttribute(18, "ChildContent", new RenderFragment(textBuilder =>
                textBuilder.AddMarkupContent(19, "Blocking Steps")));
            builder.CloseComponent();

            // The ?? [] fallback gives an empty sequence, so a null list renders no items; the
            // Count check above already skips the heading in that case.
            foreach (var step in Contractor.Details?.Onboard.BlockingSteps ?? [])
            {
                builder.OpenComponent<MudText>(20);
                builder.AddComponentParameter(21, "Class", "ml-1 mr-auto");
                builder.AddComponentParameter(22, "Typo", Typo.body2);
                builder.AddAttribute(23, "ChildContent", new RenderFragment(textBuilder =>
                {
                    textBuilder.AddMarkupContent(24, "- ");
                    // Underscores in step names are shown as spaces, e.g. "a_b" becomes "a b".
                    textBuilder.AddContent(25, step.Replace("_", " "));
                }));
                builder.CloseComponent();
            }
        }

        // The divider appears only when both sections are present, so a single section has no
        // stray separator.
        if (Contractor.Details?.Onboard.BlockingSteps?.Count > 0 && Contractor.Details?.Onboard.RemainingSteps?.Count > 0)
        {
            builder.OpenComponent<MudDivider>(26);
            builder.AddComponentParameter(27, "Class", "my-3");
            builder.CloseComponent();
        }

        if (Contractor.Details?.Onboard.RemainingSteps?.Count > 0)
        {
            builder.OpenComponent<MudText>(28);
            builder.AddComponentParameter(29, "Class", "mr-auto");
            builder.AddComponentParameter(30, "Typo", Typo.subtitle2);
            builder.AddAttribute(31, "ChildContent", new RenderFragment(textBuilder =>
                textBuilder.AddMarkupContent(32, "Remaining Steps")));
            builder.CloseComponent();

            foreach (var step in Contractor.Details?.Onboard.RemainingSteps ?? [])
            {
                builder.OpenComponent<MudText>(33);
                builder.AddComponentParameter(34, "Class", "ml-1 mr-auto");
                builder.AddComponentParameter(35, "Typo", Typo.body2);
                builder.AddAttribute(36, "ChildContent", new RenderFragment(textBuilder =>
                {
                    textBuilder.AddMarkupContent(37, "- ");
                    textBuilder.AddContent(38, step.Replace("_", " "));
                }));
                builder.CloseComponent();
            }
        }

        builder.CloseElement();
    }
}
