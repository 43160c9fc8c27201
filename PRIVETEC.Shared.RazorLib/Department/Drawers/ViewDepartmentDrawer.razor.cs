/*
 * Shows one department in a drawer and lets it be edited and saved. OpenDrawer displays the passed
 * department at once. It then swaps in the record fetched by its public id when that query
 * succeeds, and loads workplaces, employees and contractors into their shared Fluxor states if
 * still null. Edit mode exists exactly while a separate copy of the department is held, and Update
 * saves that copy. Closing the drawer clears both the shown department and the copy.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Models;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Department.Drawers
{
    public partial class ViewDepartmentDrawer : FluxorComponent
    {
        // Injects.
        [Inject]
        private DepartmentCommands DepartmentCommands { get; set; } = null!;

        [Inject]
        private DepartmentQueries DepartmentQueries { get; set; } = null!;

        [Inject]
        private WorkplaceQueries WorkplaceQueries { get; set; } = null!;

        [Inject]
        private ContractorQueries ContractorQueries { get; set; } = null!;

        [Inject]
        private EmployeeQueries EmployeeQueries { get; set; } = null!;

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
        private DepartmentDto? DepartmentCopy;
        private bool LoadingData;
        private bool LoadOverlay;

        #region Drawer
        /// <summary>
        /// Open exactly while a department is shown; setting true leaves it unchanged, setting
        /// false clears it.
        /// </summary>
        private bool IsOpen
        {
            get => Department is not null;
            set
            {
                Department = value 
                    ? Department
                    : null;

                // Also dropping the edit copy means reopening starts from the shown record rather
                // than from leftover unsaved edits.
                if (!value)
                {
                    // When closing, ensure the edit mode is off.
                    EditMode = false;
                }
            }
        }
        public async Task OpenDrawer(DepartmentDto department)
        {
            LoadingData = true;
            Department = department;

            // Renders the passed record straight away, so the drawer has content while the full
            // record loads.
            StateHasChanged();

            var getRecordResponse =
                await DepartmentQueries.Get(department.PublicId);

            // If the fetch fails, the department that was passed in stays shown.
            if (getRecordResponse.Succeeded)
            {
                Department = getRecordResponse.Data;
            }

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
            // Re-renders once the fetched record and lists are in place, so the cleared loading
            // flag shows.
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Saves the edit copy, never the shown record, so cancelling edit mode drops unsaved
        /// changes; on success the drawer shows the saved copy and edit mode turns off, on failure
        /// the copy stays for another try.
        /// </summary>
        private async Task Update()
        {
            if (DepartmentCopy is null)
            {
                return;
            }

            LoadOverlay = true;

            var result = await DepartmentCommands.Update(DepartmentCopy);

            if (result.Succeeded)
            {
                // The saved copy becomes the shown record. Setting EditMode false afterwards only
                // nulls the copy field, so Department keeps referring to the saved object.
                Department = DepartmentCopy;
                EditMode = false;
            }

            LoadOverlay = false;
            StateHasChanged();
        }

        // FETCH.
        private async Task LoadWorkplaces()
        {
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

        // MODE.
        private bool EditMode
        {
            // Edit mode holds exactly while a copy exists.
            get => DepartmentCopy is not null;
            set
            {
                // Turning edit mode on takes a fresh snapshot via Copy, replacing any earlier copy
                // and its edits. With no department shown, the copy is null, so edit mode stays
                // off.
                DepartmentCopy = value
                    ? Department?.Copy()
                    : null;
            }
        }
    }
}
