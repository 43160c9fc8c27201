/*
 * Code-behind for a Blazor component whose parent must supply one contractor record as a
 * parameter.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public partial class ContractorDetails : ComponentBase
{
    /// <summary>
    /// Omitting this only draws an editor warning, so the value stays null until the parent sets
    /// it.
    /// </summary>
    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; } = null!;
}
