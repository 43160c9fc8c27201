/*
 * Fluxor reducers for the contractor feature. Each one builds a new ContractorState from the
 * current state and an action. Every path except the reset carries GetAllContractorsRequest over
 * unchanged.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;

public static class ContractorReducers
{
    [ReducerMethod]
    public static ContractorState ResetContractorStateAction(ContractorState state, ResetContractorStateAction action)
    {
        // The parameterless constructor gives the empty starting state and drops the list, the
        // selection and the request value together.
        return new ContractorState();
    }
   
    [ReducerMethod]
    public static ContractorState UpdateContractorsAction(ContractorState state, UpdateContractorsAction action)
    {
        // Replaces only the list. The selection and the request value are copied from the old
        // state.
        return new ContractorState(action.Contractors,state.SelectedContractor,state.GetAllContractorsRequest);
    }

    [ReducerMethod]
    public static ContractorState SelectContractorAction(ContractorState state, SelectContractorAction action)
    {
        // The chosen contractor is also written into the list through the Replace extension,
        // matched by PublicId, so the list and the selection hold the same object.
        return new ContractorState(
            state.Contractors.Replace(x => x.PublicId == action.Contractor?.PublicId, action.Contractor),
            action.Contractor,state.GetAllContractorsRequest);
    }

    [ReducerMethod]
    public static ContractorState UpdateContractorAction(ContractorState state, UpdateContractorAction action)
    {
        var newContractors = state.Contractors.Replace(x => x.PublicId == action.Contractor?.PublicId, action.Contractor);
        // The selection is swapped only when its PublicId equals the updated contractor's.
        // Otherwise the earlier selection stays.
        return new ContractorState(newContractors,state.SelectedContractor?.PublicId == action.Contractor.PublicId ? action.Contractor : state.SelectedContractor,state.GetAllContractorsRequest);
    }
}
