/*
 * Displays a workplace; the parent must pass one, since the parameter is required and starts as
 * null.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using MudBlazor;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Workplace.Components;

public partial class WorkplaceDetails : ComponentBase
{
    [Parameter, EditorRequired]
    public WorkplaceDto Workplace { get; set; } = null!;
}
