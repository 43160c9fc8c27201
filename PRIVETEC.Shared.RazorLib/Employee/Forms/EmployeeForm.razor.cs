/*
 * Code-behind for an employee edit form where the user attaches workplaces to an employee, picks a
 * primary workplace and marks one attached workplace as the residence. Workplaces come from the
 * shared Fluxor workplace state and are fetched on initialization only when that state holds no
 * list yet. The picker offers only unattached workplaces, and removing a workplace also updates
 * the primary id and the residence.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.RazorLib.Workplace.Dialogs;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.Utilities;
using PRIVETEC.Shared.Utilities.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using static MudBlazor.Icons;

namespace PRIVETEC.Shared.RazorLib.Employee.Forms;

public partial class EmployeeForm : FluxorComponent
{
    [Inject]
    public required IDialogService DialogService { get; set; }

    [Inject]
    public required IState<WorkplaceState> WorkplaceState { get; set; }

    [Inject]
    public required WorkplaceQueries WorkplaceQueries { get; set; }

    [Parameter, EditorRequired]
    public required EmployeeDto Employee { get; set; }

    [Parameter, EditorRequired]
    public required Func<Task> OnSubmitAsync { get; set; }

    [Parameter, EditorRequired]
    public string ButtonText { get; set; }

    private MudDatePicker _terminationDatePicker;

    private bool LoadWorkplaces { get; set; } = false;
    private WorkplaceDto? HomeWorkplace { get; set; }
    
    private WorkplaceDto? _workplace;
    /// <summary>
    /// The setter works as a selection handler: assigning a workplace attaches it, then the backing
    /// field is reset to null so the picker clears for the next choice.
    /// </summary>
    private WorkplaceDto? Workplace
    {
        get => _workplace;
        set
        {
            _workplace = value;
            if (value is not null)
                AddWorkplaceToEmployee(value);

            _workplace = null;
        }
    }

    /// <summary>
    /// Excludes workplaces already on the employee by PublicId; a null state list yields an empty
    /// sequence.
    /// </summary>
    private IEnumerable<WorkplaceDto> AvailableWorkplaces =>
        WorkplaceState.Value.Workplaces?
            .Where(w => Employee.Workplaces.All(ew => ew.PublicId != w.PublicId)) 
        ?? new List<WorkplaceDto>();

    private async Task<IEnumerable<WorkplaceDto>> SearchWorkplaces(string value)
    {
        return WorkplaceSearch.Search(AvailableWorkplaces, value);
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();

        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        // An empty but loaded list is not null, so it is not fetched again.
        if (WorkplaceState.Value.Workplaces is null)
            await RefreshWorkplaces();
    }

    private async Task RefreshWorkplaces()
    {
        // The flag is true only while the fetch runs; updateState puts the results into
        // WorkplaceState.
        LoadWorkplaces = true;

        await WorkplaceQueries.GetAll(
            showSuccess: false,
            updateState: true);

        LoadWorkplaces = false;
    }

    private void CreateWorkplace()
    {
        DialogService.Show<AddWorkplaceDialog>();
    }

    private void WorkplaceCreated(WorkplaceDto workplace)
    {
        Employee.Workplaces.Add(workplace);
    }

    private void AddWorkplaceToEmployee(WorkplaceDto workplace)
    {
        // The first workplace attached becomes the primary one.
        if (Employee.Workplaces.Count == 0)
            Employee.PrimaryWorkplacePId = workplace.PublicId;

        Employee.Workplaces.Add(workplace);
    }

    private void RemoveWorkplaceFromEmployee(WorkplaceDto workplace)
    {
        Employee.Workplaces.Remove(workplace);

        // A removed primary falls back to the first remaining workplace, or to null when none
        // remain.
        if (Employee.PrimaryWorkplace == workplace)
            Employee.PrimaryWorkplacePId = Employee.Workplaces.FirstOrDefault()?.PublicId;

        if (workplace.PublicId == HomeWorkplace?.PublicId)
        {
            HomeWorkplace = null;
            Employee.Residence = new();
        }
    }

    private void MakePrimaryWorkplace(WorkplaceDto workplace)
    {
        if (Employee.PrimaryWorkplacePId == workplace.PublicId)
            return;

        Employee.PrimaryWorkplacePId = workplace.PublicId;
    }

    private void MakeResidence(WorkplaceDto workplace)
    {
        // Choosing the current home workplace again toggles it off and resets the residence to a
        // new instance.
        if (HomeWorkplace == workplace)
        {
            HomeWorkplace = null;
            Employee.Residence = new();
            return;
        }

        HomeWorkplace = workplace;
        Employee.Residence = workplace.Address.Copy();
    }
}
