/*
 * Approves a batch of employee timecards for the business currently selected in the store. The
 * request is built from the selected business's public id and the given timecard ids, then sent to
 * the approval service, and the outcome goes to the snackbar handler. On success with updateState
 * set, the returned list of timecards is dispatched through a replace action.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using Fluxor;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Timekeeping
{
    public class TimecardApprovalCommands(
        IState<BusinessState> businessState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        ITimecardApprovalService timecardApprovalService)
    {
        private readonly IState<BusinessState> _businessState = businessState;
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly ITimecardApprovalService _timecardApprovalService = timecardApprovalService;
        
        public async Task<HttpResult<List<EmployeeTimecardDto>>> ApproveEmployeeTimecards(IEnumerable<Guid?> timecardIds, bool showSuccess = true, bool updateState = true)
        {
            // If no business is selected, the null-conditional yields a null id, which is still
            // passed on; the ids enumerable goes to the request constructor as given, including
            // any null or repeated entries.
            ApproveTimecardsRequest request = new ApproveTimecardsRequest(_businessState.Value.SelectedBusiness?.PublicId, timecardIds);
            
            HttpResult<List<EmployeeTimecardDto>> result = await _timecardApprovalService.ApproveEmployeeTimecards(request);
            
            _snackbarErrorHandler.ShowResult(result, "Employee Timecard Approved", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Dispatches the list the service returned rather than anything built from the ids
                // sent in.
                _dispatcher.Dispatch(new ReplaceEmployeeTimecardsAction(result.Data!));
            }
            
            return result;
        }
    }
}
