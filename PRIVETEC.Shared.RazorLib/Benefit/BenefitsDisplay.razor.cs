/*
 * Loads employees and employee benefits into Fluxor state when the component first initializes.
 * Each query runs only while its state value is still null. The employee query finishes before the
 * benefit query starts. A loading flag is set for the duration of the two queries.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Benefit;

public partial class BenefitsDisplay : ComponentBase
{
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Inject]
    public IState<EmployeeBenefitState> EmployeeBenefitState { get; set; } = null!;
    [Inject]
    public EmployeeBenefitQueries EmployeeBenefitQueries { get; set; } = null!;

    /// <summary>
    /// True from the start of LoadData until both awaited queries have returned.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// Blazor calls this once per component instance, so the null checks run only on first render,
    /// not on parameter changes.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        LoadingData = true;

        // Employees and employee benefits already in state are reused without a new request.
        if (EmployeeState.Value.Employees is null)
            await EmployeeQueries.GetAll(null, false, true);

        // The cards count the employee benefits, so they are loaded before the cards show.
        if (EmployeeBenefitState.Value.EmployeeBenefits is null)
            await EmployeeBenefitQueries.GetAll(showSuccess: false, updateState: true);

        LoadingData = false;
    }
}
