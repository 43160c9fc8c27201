/*
 * Blazor component code-behind that takes a check deduction and an employee from its parent as
 * parameters.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Deduction.Components;

public partial class ChildSupportDetails
{
    /// <summary>
    /// EditorRequired only raises a build-time warning when a parent omits it, so either value can
    /// still be null at runtime.
    /// </summary>
    [Parameter, EditorRequired]
    public CheckDeduction Deduction { get; set; }

    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; }
}
