/*
 * Finds a table group's employee item whose EmployeePId equals the group Key as a Guid; LINQ First
 * throws if none match.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Tables;

public static class TableExtensions
{
    public static PayrollEmployeeItemDto GetItemByKey(this TableGroupData<object, PayrollEmployeeItemDto> tableGroupData, object key)
    {
        return tableGroupData.Items.First(x => x.Employee.EmployeePId == tableGroupData.Key as Guid?);
    }    
}
