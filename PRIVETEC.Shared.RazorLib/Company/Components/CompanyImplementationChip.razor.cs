/*
 * Code-behind for a chip component whose only input is the required CheckCompany supplied by its
 * parent.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Company.Components;

public partial class CompanyImplementationChip : ComponentBase
{
    [Parameter, EditorRequired]
    public CheckCompany Company { get; set; }
}
