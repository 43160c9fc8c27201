using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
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

    private bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        // Employees already in state are reused without a new request, and the spinner never
        // shows.
        if (EmployeeState.Value.Employees is not null)
            return;
        
        // While this is true the markup shows the spinner instead of the cards and tabs.
        LoadingData = true;
        
        await EmployeeQueries.GetAll(null, false, true);
        
        LoadingData = false;
    }
}
