/*
 * Backs a payments table that groups rows by employee ID, filters them by a search prefix and
 * opens a detail drawer for a row. After an earnings change, the matching group header in
 * _tableGroupHeaders is refreshed before EarningsUpdated is called.
 */
using PRIVETEC.Shared.Payroll;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Payroll.Headers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Tables;

public partial class EmployeePaymentsAdvancedTable : EmployeePaymentsTableBase
{
    /// <summary>
    /// Grouping on EmployeePId puts all rows of one employee under one header.
    /// </summary>
    private TableGroupDefinition<PayrollEmployeeItemDto> _groupDefinition = new()
    {
        Selector = x => x.Employee.EmployeePId
    };

    private ViewEmployeeItemDrawer _viewEmployeePaymentDrawer;
    private List<TableGroupHeaders> _tableGroupHeaders = [];

    private Func<PayrollEmployeeItemDto, Task> OpenEmployeePaymentDetails => async payment =>
    {
        await _viewEmployeePaymentDrawer.OpenDrawer(payment);
    };

    private void UpdateEarnings(PayrollEmployeeItemDto employeeItem)
    {
        // With no matching header the refresh is skipped, but EarningsUpdated still runs.
        var employeeHeader = _tableGroupHeaders.FirstOrDefault(x => x.EmployeeItem.PublicId == employeeItem.PublicId);
        employeeHeader?.RefreshComponent();
        EarningsUpdated();
    }
    private Func<PayrollEmployeeItemDto, bool> FilterFunc => x =>
    {
        // A blank or whitespace search shows every row.
        if (string.IsNullOrWhiteSpace(SearchString))
            return true;

        // Case-insensitive prefix match, so "12" matches ID 123 but not 312.
        if (x.Employee.Name.StartsWith(SearchString, StringComparison.OrdinalIgnoreCase)
            || x.Employee.EmployeePId.ToString().StartsWith(SearchString, StringComparison.OrdinalIgnoreCase)
            || x.Employee.CheckEmployeeId.StartsWith(SearchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    };
}
