/*
 * Fetches earning codes through the earning code service, reports each outcome through the
 * snackbar handler and, on success, can push the data into the Fluxor store. Get loads one code
 * and dispatches it as the selected code. GetAll loads a list for a business, falling back to the
 * business currently selected in the shared BusinessState, and dispatches it as the code list.
 * Passing updateState as false returns the result without touching the store.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Earning;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;

public class EarningCodeQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEarningCodeService _checkEarningCodeService;
    
    public EarningCodeQueries(IState<BusinessState> businessState, IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler, IEarningCodeService checkEarningCodeService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _checkEarningCodeService = checkEarningCodeService;
    }
    
    public async Task<HttpResult<EarningCodeDto>> Get(Guid earningCodePId, bool showSuccess = false, bool updateState = true)
    {
        var res = await _checkEarningCodeService.Get(earningCodePId);
        // The handler sees every result, failed or not, before the state check, and showSuccess is
        // passed through to it.
        _snackbarErrorHandler.ShowResult(res, "Earning Code Fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            // The null-forgiving operator relies on a successful result carrying Data.
            _dispatcher.Dispatch(new SelectEarningCodeAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<List<EarningCodeDto>>> GetAll(Guid? businessPId = null, bool showSuccess = false, bool updateState = true)
    {
        // If no id is passed and no business is selected, this stays null and null goes to the
        // service.
        businessPId ??=  _businessState.Value.SelectedBusiness?.PublicId;
        
        var res = await _checkEarningCodeService.GetAll(businessPId);
        _snackbarErrorHandler.ShowResult(res, "Earning Codes Fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateEarningCodesAction(res.Data!));
        }
        
        return res;
    }
}
