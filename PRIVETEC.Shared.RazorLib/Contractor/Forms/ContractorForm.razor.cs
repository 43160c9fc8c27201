/*
 * Backs a Blazor form that edits a contractor: it keeps type-specific fields consistent, manages
 * the contractor's workplace list and its primary workplace, and can copy one workplace's address
 * onto the contractor. Workplaces come from shared Fluxor state. On first load,
 * WorkplaceQueries.GetAll is requested only if that state holds no list. Picking a workplace in
 * the search adds it to the contractor and clears the picker, and removals keep the primary id and
 * the address source in step with the list.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Workplace.Dialogs;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Utilities;
using PRIVETEC.Shared.Utilities.Search;
using System.Threading.Tasks;
using PRIVETEC.Shared.Search;

namespace PRIVETEC.Shared.RazorLib.Contractor.Forms;

public partial class ContractorForm : FluxorComponent
{
    [Inject] public IDialogService DialogService { get; set; } = default!;

    [Inject] public IState<WorkplaceState> WorkplaceState { get; set; } = default!;
    [Inject] public WorkplaceQueries WorkplaceQueries { get; set; } = default!;

    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; } = default!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = default!;
    
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = default!;
    
    /// <summary>
    /// Setting the type clears fields that don't apply: DateOfBirth survives only for Individual
    /// and BusinessName only for Business, so setting null clears both.
    /// </summary>
    public CheckContractorType? ContractorType 
    {
        get => Contractor.Type;
        set
        {
            Contractor.Type = value;
            Contractor.DateOfBirth = value == CheckContractorType.Individual
                ? Contractor.DateOfBirth
                : null;
            
            Contractor.BusinessName = value == CheckContractorType.Business
                ? Contractor.BusinessName
                : null;
        }
    }

    private MudDatePicker _terminationDatePicker = null!;

    private bool LoadWorkplaces { get; set; }

    private WorkplaceDto? HomeWorkplace { get; set; }

    private WorkplaceDto? _workplace;

    /// <summary>
    /// Works as a one-shot selection sink: a non-null pick is added to the contractor, then the
    /// backing field is reset to null so the picker shows empty again.
    /// </summary>
    private WorkplaceDto? Workplace
    {
        get => _workplace;
        set
        {
            _workplace = value;
            
            if (value is not null)
                AddWorkplaceToContractor(value);

            _workplace = null;
        }
    }

    /// <summary>
    /// Lists the workplaces in state that are not yet on the contractor, matched by PublicId, or an
    /// empty sequence while the state list is null.
    /// </summary>
    private IEnumerable<WorkplaceDto> AvailableWorkplaces => WorkplaceState.Value.Workplaces?
        .Where(w => Contractor.Workplaces.All(ew => ew.PublicId != w.PublicId))
            ?? [];

    private async Task<IEnumerable<WorkplaceDto>> SearchWorkplaces(string value)
        => WorkplaceSearch.Search(AvailableWorkplaces, value);

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        // Only a null list triggers a fetch, so a loaded but empty list is not fetched again.
        if (WorkplaceState.Value.Workplaces == null)
        {
            await RefreshWorkplaces();
        }
    }

    private async Task RefreshWorkplaces()
    {
        // The flag brackets the query so the markup can show a loading state.
        LoadWorkplaces = true;
        await WorkplaceQueries.GetAll(false, true);
        LoadWorkplaces = false;
    }

    private void CreateWorkplace()
    {
        DialogService.Show<AddWorkplaceDialog>();
    }

    /// <summary>
    /// Adds a newly created workplace under the same primary rule as a search pick.
    /// </summary>
    private void WorkplaceCreated(WorkplaceDto workplace) => AddWorkplaceToContractor(workplace);

    private void AddWorkplaceToContractor(WorkplaceDto workplace)
    {
        // The first workplace added becomes primary; for example, adding A then B leaves A
        // primary.
        if (Contractor.Workplaces.Count == 0)
            Contractor.PrimaryWorkplacePId = workplace.PublicId;
        
        Contractor.Workplaces.Add(workplace);
    }

    private void RemoveWorkplaceFromContractor(WorkplaceDto workplace)
    {
        Contractor.Workplaces.Remove(workplace);

        // If the removed workplace was primary, the first remaining one takes over, or the id
        // becomes null when none remain.
        if (Contractor.PrimaryWorkplace == workplace)
            Contractor.PrimaryWorkplacePId = Contractor.Workplaces.FirstOrDefault()?.PublicId;

        // If the removed workplace supplied the address, the address is reset to a blank one as
        // well.
        if (workplace.PublicId == HomeWorkplace?.PublicId)
        {
            HomeWorkplace = null;
            Contractor.Address = new();
        }
    }

    private void MakePrimaryWorkplace(WorkplaceDto workplace)
    {
        if (Contractor.PrimaryWorkplacePId == workplace.PublicId)
            return;
        
        Contractor.PrimaryWorkplacePId = workplace.PublicId;
    }

    private void MakeAddress(WorkplaceDto workplace)
    {
        // Acts as a toggle: choosing the current home workplace again clears it and blanks the
        // address, while choosing another one copies that workplace's address.
        if (HomeWorkplace == workplace)
        {
            HomeWorkplace = null;
            Contractor.Address = new();
        }
        else
        {
            HomeWorkplace = workplace;
            Contractor.Address = workplace.Address.Copy();
        }
    }
}
