/*
 * Code-behind holding the workplace DTO that its parent must pass to this dot component.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Workplace.Components;

public partial class WorkplaceActiveDot : ComponentBase
{
    [Parameter, EditorRequired]
    public WorkplaceDto Workplace { get; set; }
}
