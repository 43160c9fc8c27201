/*
 * Backs a payroll table component: it filters the cascaded payroll's employee items by department,
 * turns each item's payments into table rows, and filters those rows by a search string. The
 * department and employee pickers search lists built from the same payroll. Adding an employee and
 * saving both go through the injected EmployeeItemCommands, with LoadOverlay set around the call.
 * Drawer references open a row's earning details or its reimbursements. ShowAllEmployees and
 * SelectedDepartment together pick the filter mode: all employees, one department, or employees
 * with no department.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.Search;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Fluxor;
using FluentValidation.Results;

namespace PRIVETEC.Shared.RazorLib.Payroll.Tables;

public class EmployeePaymentsTableBase : ComponentBase
{
    protected string SearchString = null!;
    private PayrollDepartment? _selectedDepartment;

    protected ViewAggregateEarningDrawer ViewAggregateEarningDrawer = null!;

    protected ManageEmployeeReimbursementsDrawer ManageEmployeeReimbursementsDrawer = null!;

    [Inject] public EmployeeItemCommands EmployeeItemCommands { get; set; } = null!;

    [CascadingParameter(Name = "DarkMode")] public bool DarkMode { get; set; }

    [CascadingParameter, EditorRequired] public PayrollDto Payroll { get; set; } = null!;

    [Parameter, EditorRequired] public Action EarningsUpdated { get; set; } = null!;

    [Parameter, EditorRequired] public RenderFragment ButtonsContent { get; set; } = null!;

    /// <summary>
    /// This is built anew on each read, so it follows changes to Payroll and to the filter state;
    /// items come out sorted by employee name.
    /// </summary>
    protected IEnumerable<PayrollEmployeeItemDto> EmployeeItems => Payroll.EmployeeItems
        .Where(x =>
        {
            if (!ShowAllEmployees)
            {
                // With ShowAllEmployees off, a null SelectedDepartment matches employees with no
                // department; NoDepartment relies on this. A chosen department matches by name,
                // since Departments keeps one entry per name.
                return SelectedDepartment is null
                    ? x.Employee.Department?.DepartmentPId == null
                    : x.Employee.Department is not null && SelectedDepartment.Name == x.Employee.Department.Name;
            }

            return true;
        })
        .OrderBy(x => x.Employee.Name);
    /// <summary>
    /// Each payment becomes one row paired with its employee item, in the order of EmployeeItems;
    /// an item with no payments gives no rows.
    /// </summary>
    protected IEnumerable<TableEmployeeItemPayment> Payments => EmployeeItems
        .SelectMany(employeePayment => employeePayment.Payments.Select(aggregateEarning => new TableEmployeeItemPayment(employeePayment, aggregateEarning)));

    protected IEnumerable<PayrollDepartment> Departments
    {
        get
        {
            // The payroll's own department list is used when it is non-empty, unsorted. Otherwise
            // the list is taken from departments of current employee items, sorted by name.
            if (Payroll.Departments.Any()) 
            {
                return Payroll.Departments.DistinctBy(x => x.Name);
            }

            return Payroll.EmployeeItems
                .Where(x => x.Employee.Department != null)
                .Select(x => x.Employee.Department!)
                .DistinctBy(x => x.Name)
                .OrderBy(x => x.Name);
        }
    }
    /// <summary>
    /// Only employees not already in the payroll, matched by EmployeePId, are offered for adding.
    /// </summary>
    protected IEnumerable<PayrollEmployee> Employees => Payroll.AvailableEmployees
        .Where(x =>
            !Payroll.EmployeeItems.Select(ei => ei.Employee)
                .Any(e => x.EmployeePId == e.EmployeePId)
        ).OrderBy(x => x.Name);
    protected bool LoadingData { get; set; }

    protected bool LoadOverlay { get; set; }

    protected bool ShowAllEmployees { get; set; } = true;

    protected PayrollDepartment? SelectedDepartment
    {
        get => _selectedDepartment; 
        // Choosing a department turns ShowAllEmployees off, but setting null leaves it as it is.
        // That is why NoDepartment and AllEmployees set ShowAllEmployees themselves.
        set
        {
            _selectedDepartment = value;
            if (value is null)
            {
                return;
            }
            ShowAllEmployees = false;
        }
    }
    protected PayrollEmployee? SelectedEmployee { get; set; }

    /// <summary>
    /// Example: with ShowAllEmployees false and no department selected, this gives "No Department";
    /// a chosen department or the all mode gives "Show All Employees".
    /// </summary>
    public string PlaceholderText => ShowAllEmployees || SelectedDepartment is not null 
        ? "Show All Employees" 
        : "No Department";             
    protected Func<PayrollEmployeeItemDto, PayrollEmployeePaymentDto, Task> OpenAggregatedEarningDetails => async (PayrollEmployeeItemDto payment, PayrollEmployeePaymentDto earning) =>
    {
        await ViewAggregateEarningDrawer.OpenDrawer(payment, earning);
    };
    /// <summary>
    /// The first StateHasChanged lets the overlay render while the update is awaited; the second
    /// one hides it again afterwards.
    /// </summary>
    protected async Task SavePayroll()
    {
        LoadOverlay = true;
        StateHasChanged();
        await EmployeeItemCommands.Update(true, true);
        LoadOverlay = false;
        StateHasChanged();
    }
    protected void OpenReimbursementsDrawer(PayrollEmployeeItemDto employeeItem)
    {
        // The null-conditional call does nothing if the drawer reference has not been set yet.
        ManageEmployeeReimbursementsDrawer?.OpenDrawer(employeeItem);
    }
    /// <summary>
    /// This searches the same list that Departments yields, so the results follow its source rule.
    /// </summary>
    protected async Task<IEnumerable<PayrollDepartment>> SearchDepartments(string value)
    {
        return DepartmentSearch.Search(Departments, value);
    }
    protected async Task<IEnumerable<PayrollEmployee>> SearchEmployees(string value)
    {
        return EmployeeSearch.Search(Employees, value);
    }
    /// <summary>
    /// Returns null text in all-employees mode; otherwise a null department is shown as "No
    /// Department".
    /// </summary>
    protected Func<PayrollDepartment?, string?> DepartmentDisplayFunc => department =>
    {
        if (ShowAllEmployees)
        {
            return null;
        }
        return department is null ? "No Department" : department.Name;
    };
    protected void ClearDepartmentAndShowAllEmployees()
    {
        ShowAllEmployees = true;
        SelectedDepartment = null;
    }
    protected void NoDepartment()
    {
        ShowAllEmployees = false;
        SelectedDepartment = null;
    }
    protected void AllEmployees()
    {
        ShowAllEmployees = true;
        SelectedDepartment = null;
    }
    protected async Task AddEmployeeItem(PayrollEmployee payrollEmployee)
    {
        // A null pick adds nothing and leaves LoadOverlay unchanged.
        if (payrollEmployee is null)
        {
            return;
        }

        LoadOverlay = true;

        var request = new AddEmployeeItemRequest(Payroll.PublicId, payrollEmployee.EmployeePId);

        await EmployeeItemCommands.Add(request, true, true);
        
        LoadOverlay = false;
    }
    /// <summary>
    /// A row passes if the search is blank, or if the employee name, EmployeePId text or
    /// CheckEmployeeId starts with it, ignoring case. For example, "jo" matches "John Smith" but
    /// not "Ann Jones".
    /// </summary>
    protected Func<TableEmployeeItemPayment, bool> FilterFunc => x =>
    {
        if (string.IsNullOrWhiteSpace(SearchString))
        {
            return true;
        }

        if (x.EmployeeItem.Employee.Name.StartsWith(SearchString, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (x.EmployeeItem.Employee.EmployeePId.ToString().StartsWith(SearchString, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (x.EmployeeItem.Employee.CheckEmployeeId.StartsWith(SearchString, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    };
}
