/*
 * Loads the contractor named by ContractorPId whenever parameters are set, and puts it in the
 * Fluxor store only if it belongs to the business selected in BusinessState. The component keeps
 * no contractor of its own: Contractor reads the selection back from ContractorState.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using Fluxor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Contractor;

public partial class ContractorDisplay : FluxorComponent
{
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public ContractorQueries ContractorQueries { get; set; } = null!;
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] public IState<ContractorState> ContractorState { get; set; } = null!;
    
    [Parameter, EditorRequired] public Guid? ContractorPId { get; set; }
    
    private bool LoadingData { get; set; }
    /// <summary>
    /// Reflects whatever contractor the store holds, so a dispatch from another component changes
    /// what this one shows.
    /// </summary>
    private ContractorDto? Contractor => ContractorState.Value.SelectedContractor;


    protected override async Task OnParametersSetAsync()
    {
        await LoadData();
        await base.OnParametersSetAsync();
    }

    
    private async Task LoadData()
    {
        // With no id, nothing is loaded and LoadingData stays false.
        if (ContractorPId is null) return;
        LoadingData = true;

        var contractorResult = await ContractorQueries.Get(ContractorPId, false, true);
        var businessPId = contractorResult.Data?.BusinessPId;
        // If the query returns no data or the contractor belongs to another business, nothing is
        // dispatched and the previously selected contractor stays in state.
        if (contractorResult.Data is not null && businessPId == BusinessState.Value.SelectedBusiness?.PublicId)
        {
            Dispatcher.Dispatch(new SelectContractorAction(contractorResult.Data));
        }

        LoadingData = false;
    }
}
