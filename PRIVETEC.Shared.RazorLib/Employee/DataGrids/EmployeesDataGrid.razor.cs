/*
 * Blazor grid component that shows the employees held in the Fluxor EmployeeState, filters them by
 * a search string, and opens drawers to add or view an employee. On first init it queries all
 * employees only when the cached list is missing or incomplete. Code regeneration marks the row's
 * id as busy, calls the employee service for the selected business, shows the result in a
 * snackbar, then writes the new code into the cached employee.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Employee.Components;
using PRIVETEC.Shared.RazorLib.Employee.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public partial class EmployeesDataGrid : FluxorComponent
{
    [Parameter] public bool ShowSimpleView { get; set; }
    [Inject] private EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Inject] private IEmployeeService EmployeeService { get; set; } = null!;
    [Inject] private IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject] private IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    private AddEmployeeDrawer _addEmployeeEmployeeDrawer = null!;
    private ViewEmployeeDrawer _viewEmployeeEmployeeDrawer = null!;

    private bool LoadingData { get; set; }
    private List<Guid?> RegeneratingCodes { get; set; } = [];

    /// <summary>
    /// Falls back to an empty list so the grid never receives null before the state has loaded.
    /// </summary>
    private List<EmployeeDto> Employees => EmployeeState.Value.Employees ?? [];

    protected override async Task OnInitializedAsync()
    {
        // Reloads when nothing is cached or any cached employee lacks Details.Onboard, such as a
        // list fetched elsewhere without that detail.
        if (EmployeeState.Value.Employees is null || EmployeeState.Value.Employees.Any(x => x.Details?.Onboard is null))
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        LoadingData = true;
        await EmployeeQueries.GetAll(null, false, true);
        LoadingData = false;
    }

    private void Add()
    {
        _addEmployeeEmployeeDrawer.OpenDrawer();
    }

    private void View(EmployeeDto employee)
    {
        _viewEmployeeEmployeeDrawer.OpenDrawer(employee);
    }

    private async Task GenerateCode(Guid? employeeId)
    {
        // Adding the id before the awaited call lets the markup show this row as busy while it
        // runs.
        RegeneratingCodes.Add(employeeId);
        StateHasChanged();

        var result = await EmployeeService.RegenerateCode(new(), BusinessState.Value.SelectedBusiness?.PublicId, employeeId);

        SnackbarErrorHandler.ShowResult(result);

        // Cleared whether the call succeeded or not; RemoveAll also drops repeated entries from
        // double clicks.
        RegeneratingCodes.RemoveAll(x => x == employeeId);
        StateHasChanged();

        var employee = EmployeeState.Value.Employees?.FirstOrDefault(x => x.PublicId == employeeId);

        // On failure, or if the employee is no longer in state, only the snackbar message remains.
        if (!result.Succeeded || employee is null)
        {
            return;
        }

        // Assigns the new code to the DTO object held in the state, then passes it to Replace
        // keyed by PublicId.
        employee.Code = result.Data;

        EmployeeState.Value.Employees!.Replace(x => x.PublicId == employeeId, employee);

        StateHasChanged();
    }

    #region Search

    private string _searchString = "";

    /// <summary>
    /// Matches when the search is blank, name or email contains it ignoring case, or the id string
    /// starts with it, so "3f2" matches an id beginning "3f2".
    /// </summary>
    private bool FilterFunc(EmployeeDto employee)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (employee.FullName.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (employee.Email.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        if (employee.PublicId.ToString().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    #endregion
}
