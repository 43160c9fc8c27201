/*
 * Shows whether a contractor is still employed as a small MudBlazor label chip, choosing text and
 * color from whether a termination date is present.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorEmploymentChip : ComponentBase
{
    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudChip<string>>(0);
        // A null Contractor also yields a null date here, so it renders as a green "Employed"
        // chip, the same as a contractor with no termination date.
        builder.AddComponentParameter(1, "Color", Contractor?.TerminationDate is null ? Color.Success : Color.Default);
        builder.AddComponentParameter(2, "Label", true);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            content.AddContent(5, Contractor?.TerminationDate is null ? "Employed" : "Terminated")));
        builder.CloseComponent();
    }
}
