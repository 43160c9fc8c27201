/*
 * Fluxor feature holding the contractor list, the selected contractor and the request used to
 * fetch all contractors. The list and the selection start null, but the constructor never leaves
 * the request null and fills in a default that asks for check details.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Requests.Payroll.Contractor;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;

public class ContractorState : Feature<ContractorState> 
{
    public ContractorState(List<ContractorDto>? contractors = default, ContractorDto? selectedContractor = default, GetAllContractorsRequest? getAllContractorsRequest = default)
    {
        Contractors = contractors;
        SelectedContractor = selectedContractor;
        // A null argument, as the initial state passes, gives a new request with
        // IncludeCheckDetails set to true.
        GetAllContractorsRequest = getAllContractorsRequest ?? new GetAllContractorsRequest { IncludeCheckDetails = true };
    }
    public List<ContractorDto>? Contractors { get; set; }
    public ContractorDto? SelectedContractor { get; set; }
    /// <summary>
    /// Declared nullable, yet the constructor always sets it; only a later assignment can make it
    /// null.
    /// </summary>
    public GetAllContractorsRequest? GetAllContractorsRequest { get; set; }

    public override string GetName()
    {
        return "Contractor State";
    }

    /// <summary>
    /// Passing default for the request still yields a request through the constructor's fallback.
    /// </summary>
    protected override ContractorState GetInitialState()
        => new ContractorState(default, default, default);
}
