/*
 * Renders an employee's onboarding status as a clickable chip. Its color comes from
 * PayrollChips.OnboardStatus and its text from the status description. Clicking it opens
 * EmployeeOnboardDialog for that employee. When the onboarding details list any blocking or
 * remaining steps, the chip is wrapped in a MudTooltip. The tooltip lists those steps under
 * headings, with a divider between the groups when both exist. The helpers take a starting
 * sequence number, so each element keeps a distinct, stable sequence on both render paths.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Employee.Dialogs;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public class EmployeeOnboardChip : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;

    /// <summary>
    /// When left null, the tooltip is placed at Placement.Start.
    /// </summary>
    [Parameter]
    public Placement? Placement { get; set; }

    /// <summary>
    /// Passes this component's Employee reference as the dialog's Employee parameter.
    /// </summary>
    public void OpenOnboardDialog()
    {
        var parameters = new DialogParameters();
        parameters.Add(nameof(EmployeeOnboardDialog.Employee), Employee);
        
        DialogService.Show<EmployeeOnboardDialog>("", parameters);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A null Details or a null step list makes these lifted comparisons false, so such an
        // employee gets the bare chip with no tooltip.
        if (Employee.Details?.Onboard.BlockingSteps?.Count > 0 || Employee.Details?.Onboard.RemainingSteps?.Count > 0)
        {
            builder.OpenComponent<MudTooltip>(0);
            builder.AddComponentParameter(1, "Placement", Placement ?? MudBlazor.Placement.Start);
            // The chip inside the tooltip takes sequences 3 to 11 (start plus offsets 0 to 8),
            // leaving 12 onward for the tooltip content.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(chipBuilder => RenderStatusChip(chipBuilder, 3)));
            builder.AddAttribute(12, "TooltipContent", (RenderFragment)RenderOnboardSteps);
            builder.CloseComponent();
            return;
        }

        // The value 39 starts past every number the tooltip path uses: blocking steps 15 to 25,
        // divider 26 to 27, remaining steps 28 to 38. This keeps the two branches from sharing a
        // sequence for different content.
        RenderStatusChip(builder, 39);
    }

    private void RenderStatusChip(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MudChip<string>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
        builder.AddComponentParameter(sequence + 2, "Variant", Variant.Filled);
        builder.AddComponentParameter(sequence + 3, "Size", Size.Small);
        builder.AddComponentParameter(sequence + 4, "Label", true);
        builder.AddComponentParameter(sequence + 5, "Color", PayrollChips.OnboardStatus(Employee.Details?.Onboard.Status));
        builder.AddComponentParameter(sequence + 6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenOnboardDialog));
        // If Details is null, the whole chain yields null and no description is added.
        builder.AddAttribute(sequence + 7, "ChildContent", (RenderFragment)(textBuilder =>
            textBuilder.AddContent(sequence + 8, Employee.Details?.Onboard.Status.Description())));
        builder.CloseComponent();
    }

    private void RenderOnboardSteps(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex flex-column justify-start pa-1");

        // These flags repeat BuildRenderTree's test, so each heading appears only when its list
        // has entries.
        var hasBlockingSteps = Employee.Details?.Onboard.BlockingSteps?.Count > 0;
        var hasRemainingSteps = Employee.Details?.Onboard.RemainingSteps?.Count > 0;

        if (hasBlockingSteps)
            RenderSteps(builder, 15, "Blocking Steps", Employee.Details?.Onboard.BlockingSteps ?? new List<string>());

        if (hasBlockingSteps && hasRemainingSteps)
        {
            builder.OpenComponent<MudDivider>(26);
            builder.AddComponentParameter(27, "Class", "my-3");
            builder.CloseComponent();
        }

        if (hasRemainingSteps)
            RenderSteps(builder, 28, "Remaining Steps", Employee.Details?.Onboard.RemainingSteps ?? new List<string>());

        builder.CloseElement();
    }

    /// <summary>
    /// Uses offsets 0 to 10 from sequence: 0 to 4 for the title and 5 to 10 for each step. Every
    /// loop iteration reuses the same step sequences as repeated siblings.
    /// </summary>
    private static void RenderSteps(RenderTreeBuilder builder, int sequence, string title, List<string> steps)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "mr-auto");
        builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle2);
        // The title is added as markup rather than as escaped text.
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(titleBuilder =>
            titleBuilder.AddMarkupContent(sequence + 4, title)));
        builder.CloseComponent();

        foreach (var step in steps)
        {
            builder.OpenComponent<MudText>(sequence + 5);
            builder.AddComponentParameter(sequence + 6, "Class", "ml-1 mr-auto");
            builder.AddComponentParameter(sequence + 7, "Typo", Typo.body2);
            builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(stepBuilder =>
            {
                stepBuilder.AddMarkupContent(sequence + 9, "- ");
                // Underscores become spaces, so a step such as "TAX_FORM" shows as "- TAX FORM".
                stepBuilder.AddContent(sequence + 10, step.Replace("_", " "));
            }));
            builder.CloseComponent();
        }
    }
}
