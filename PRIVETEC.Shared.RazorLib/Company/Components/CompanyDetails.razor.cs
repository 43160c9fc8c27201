/*
 * Code-behind for a Blazor component whose only input is a CheckCompany value set by its parent
 * component.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Company.Components;

public partial class CompanyDetails : ComponentBase
{
    /// <summary>
    /// EditorRequired makes Razor tooling warn when a parent omits this; null! only silences
    /// nullable warnings.
    /// </summary>
    [Parameter, EditorRequired] 
    public CheckCompany Company { get; set; } = null!;
}
