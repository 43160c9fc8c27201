/*
 * Fetches the employee list into the shared Fluxor employee state when the component first
 * initializes. It skips the fetch if the state already holds a list, and sets LoadingData to true
 * while the query runs.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.Shared.RazorLib.Deduction
{
    public partial class DeductionsDisplay : ComponentBase
    {
        // Injects.
        [Inject]
        public IState<EmployeeState> EmployeeState { get; set; } = null!;

        [Inject]
        public EmployeeQueries EmployeeQueries { get; set; } = null!;

        // Members.
        private bool LoadingData;

        protected override async Task OnInitializedAsync()
        {
            await LoadData();
            await base.OnInitializedAsync();
        }

        private async Task LoadData()
        {
            // A non-null list counts as already loaded, even an empty one, so the query runs only
            // when nothing has been fetched yet.
            if (EmployeeState.Value.Employees is not null)
            {
                return;
            }

            LoadingData = true;
            await EmployeeQueries.GetAll();
            LoadingData = false;
        }
    }
}
