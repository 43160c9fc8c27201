/*
 * Keeps contractor state in step with the contractor service. Add appends the returned contractor
 * to the Contractors list read from ContractorState and dispatches the whole list with
 * UpdateContractorsAction. Update instead dispatches only the returned contractor with
 * UpdateContractorAction. Both report through the snackbar handler and change state only when the
 * call succeeded and updateState is true.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;

public class ContractorCommands
{
    private readonly IState<ContractorState> _contractorState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IContractorService _contractorService;


    public ContractorCommands(IState<ContractorState> contractorState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IContractorService contractorService)
    {
        _contractorState = contractorState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _contractorService = contractorService;
    }

    public async Task<HttpResult<ContractorDto>> Add(ContractorDto? contractor, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _contractorService.Add(contractor);

        _snackbarErrorHandler.ShowResult(result, "Contractor Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // A null Contractors list means nothing is appended, and the dispatched action carries
            // null.
            _contractorState.Value.Contractors?.Add(result.Data!);
            _dispatcher.Dispatch(new UpdateContractorsAction(_contractorState.Value.Contractors));
        }

        return result;
    }
    public async Task<HttpResult<ContractorDto>> Update(ContractorDto? contractor, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _contractorService.Update(contractor);

        _snackbarErrorHandler.ShowResult(result, "Contractor Updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            // Unlike Add, no list is edited here; a single-item action is dispatched instead.
            _dispatcher.Dispatch(new UpdateContractorAction(result.Data));
        }

        return result;
    }
}
