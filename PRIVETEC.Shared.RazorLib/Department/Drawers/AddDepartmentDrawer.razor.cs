/*
 * Drives a drawer for creating a department. OpenDrawer builds a draft department tied to the
 * selected business, which also counts as opening the drawer. It then fetches workplaces,
 * employees and contractors into their shared Fluxor states if those lists are still null. Update
 * sends the draft through DepartmentCommands.Add and closes the drawer only on success. The three
 * Load methods refetch one list each whenever they are called.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Department.Drawers
{
    public partial class AddDepartmentDrawer : FluxorComponent
    {
        // Injects.
        [Inject]
        private DepartmentCommands DepartmentCommands { get; set; } = null!;

        [Inject]
        private WorkplaceQueries WorkplaceQueries { get; set; } = null!;

        [Inject]
        private ContractorQueries ContractorQueries { get; set; } = null!;

        [Inject]
        private EmployeeQueries EmployeeQueries { get; set; } = null!;

        [Inject]
        private IState<BusinessState> BusinessState { get; set; } = null!;

        [Inject]
        private IState<WorkplaceState> WorkplaceState { get; set; } = null!;

        [Inject]
        private IState<ContractorState> ContractorState { get; set; } = null!;

        [Inject]
        private IState<EmployeeState> EmployeeState { get; set; } = null!;

        // Members.
        private List<WorkplaceDto>? Workplaces => WorkplaceState.Value.Workplaces;
        private List<EmployeeDto>? Employees => EmployeeState.Value.Employees;
        private List<ContractorDto>? Contractors => ContractorState.Value.Contractors;

        private DepartmentDto? Department;
        private bool LoadingData;
        private bool LoadOverlay;

        #region Drawer
        /// <summary>
        /// Open state is derived from the draft: the drawer is open exactly while Department is
        /// non-null.
        /// </summary>
        private bool IsOpen
        {
            get => Department is not null;
            set
            {
                // Setting true keeps whatever draft exists and never creates one, so OpenDrawer
                // assigns Department before this; setting false discards the draft.
                Department = value ? Department : null;
            }
        }
        public async Task OpenDrawer()
        {
            LoadingData = true;
            // If no business is selected, the draft's business id is null; the workplace always
            // starts empty.
            Department = new DepartmentDto
            (
                businessPId: BusinessState.Value.SelectedBusiness?.PublicId,
                workplace: null
            );

            IsOpen = true;

            // Renders the open drawer with its loading flag before the list fetches start, not
            // after they all finish.
            StateHasChanged();

            // Null means never fetched; an already loaded list, even an empty one, is not fetched
            // again.
            if (Workplaces is null)
            {
                await WorkplaceQueries.GetAll();
            }

            if (Employees is null)
            {
                await EmployeeQueries.GetAll();
            }

            if (Contractors is null)
            {
                await ContractorQueries.GetAll();
            }

            LoadingData = false;
        }
        #endregion

        private async Task Update()
        {
            if (Department is null)
            {
                return;
            }

            LoadOverlay = true;

            var result = await DepartmentCommands.Add(Department);

            // On failure the draft is kept, so the user can correct it and retry.
            if (result.Succeeded)
            {
                IsOpen = false;
            }

            LoadOverlay = false;
        }

        // FETCH.
        private async Task LoadWorkplaces()
        {
            // Unlike OpenDrawer, these fetch without checking whether the list is already loaded.
            await WorkplaceQueries.GetAll();
        }

        private async Task LoadEmployees()
        {
            await EmployeeQueries.GetAll();
        }

        private async Task LoadContractors()
        {
            await ContractorQueries.GetAll();
        }
    }
}
