/*
 * Renders a small label-style MudChip that reads Active in the success color or Inactive in the
 * default color, based on the pay schedule's Active flag.
 */
using PRIVETEC.Shared.Payroll.PaySchedule;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PaySchedule.Components;

public class PayScheduleActiveChip : ComponentBase
{
    [EditorRequired]
    [Parameter]
    public PayScheduleDto PaySchedule { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A null PaySchedule falls back to false, so the chip renders as Inactive.
        var active = PaySchedule?.Active ?? false;

        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", active ? Color.Success : Color.Default);
        builder.AddComponentParameter(2, "Label", true);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, active ? "Active" : "Inactive")));
        builder.CloseComponent();
    }
}
