/*
 * Fluxor feature state holding the department list and the selected department, both nullable and
 * null at start.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase;

public class DepartmentState : Feature<DepartmentState>
{
    public DepartmentState(List<DepartmentDto>? departments = null, DepartmentDto? selectedDepartment = null)
    {
        Departments = departments;
        SelectedDepartment = selectedDepartment;
    }
    public List<DepartmentDto>? Departments { get; set; }
    public DepartmentDto? SelectedDepartment { get; set; }

    public override string GetName() => "Department State";

    protected override DepartmentState GetInitialState() => new();

    /// <summary>
    /// Gives reducers a public way to reach the protected GetInitialState.
    /// </summary>
    public DepartmentState ResetState() => GetInitialState(); 
}
