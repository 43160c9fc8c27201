using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    /// <summary>
    /// This is embedded into a PayrollDto.
    /// Needed to flatten the presentation layer, so possibly accept some inefficiencies in this.
    /// </summary>
    public record PayrollDepartment(Guid DepartmentPId, string Name);

    /// <summary>
    /// These extensions map department DTOs into the flattened shape embedded in a PayrollDto.
    /// </summary>
    public static class PayrollDepartmentExtensions
    {

        public static PayrollDepartment ToPayrollDepartment(this DepartmentDto department)
        {
            // PublicId must have a value here. Calling .Value on a null id throws
            // InvalidOperationException.
            return new PayrollDepartment(department.PublicId.Value, department.Name);
        }

    }
}
