/*
 * Partial Blazor component class whose only state is an employee record passed in by its parent.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public partial class EmployeeDetails
{

    /// <summary>
    /// EditorRequired only warns at build time, so the null-forgiving default can still reach
    /// rendering unset.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;


}
