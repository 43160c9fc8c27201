/*
 * Renders a small label-style MudBlazor chip that shows whether the bound company is active,
 * colored as success when active and default otherwise.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Company.Components;
#nullable disable warnings
public class CompanyActiveChip : ComponentBase
{
    [Parameter, EditorRequired] public required CheckCompany Company { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 5 are fixed literals, so the renderer can match frames between
        // renders when it diffs them.
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, nameof(MudChip<string>.Color), Company.Active ? Color.Success : Color.Default);
        builder.AddComponentParameter(2, nameof(MudChip<string>.Label), true);
        builder.AddComponentParameter(3, nameof(MudChip<string>.Size), Size.Small);
        // The chip text reads the same Active flag as the color, so the two always agree.
        builder.AddAttribute(4, nameof(MudChip<string>.ChildContent), (RenderFragment)(content =>
            content.AddContent(5, Company.Active ? "Active" : "Inactive")));
        builder.CloseComponent();
    }
}
