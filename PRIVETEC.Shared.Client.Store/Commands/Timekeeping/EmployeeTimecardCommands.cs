/*
 * Sends employee timecard adds and change requests to the timecard service, reports each outcome
 * through the snackbar handler, and on success with updateState set updates the Fluxor store. Add
 * appends the returned timecard to the list held in the current timecard state and dispatches that
 * list. AddChange dispatches the returned timecard as the selected one. The caller always gets the
 * HttpResult back, including on failure.
 */
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Fluxor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Timekeeping
{
    public class EmployeeTimecardCommands(
        IState<EmployeeTimecardState> employeeTimecardState,
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeeTimecardService employeeTimecardService)
    {
        /// <summary>
        /// Read through Value when Add runs, so the list appended to is the one in the store at
        /// that moment.
        /// </summary>
        private readonly IState<EmployeeTimecardState> _employeeTimecardState = employeeTimecardState;
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IEmployeeTimecardService _employeeTimecardService = employeeTimecardService;

        public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardDto timecard, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<EmployeeTimecardDto> result = await _employeeTimecardService.Add(timecard);
            
            _snackbarErrorHandler.ShowResult(result, "Employee Timecard Added", showSuccess);

            if (result.Succeeded && updateState)
            {
                // The null-conditional skips the append when no list is loaded; otherwise the
                // state's own list is mutated before the dispatch below.
                _employeeTimecardState.Value.EmployeeTimecards?.Add(result.Data!);
                
                _dispatcher.Dispatch(new UpdateEmployeeTimecardsAction(_employeeTimecardState.Value.EmployeeTimecards!));
            }
            
            return result;
        }
        
        public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardChangeRequest request, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<EmployeeTimecardDto> result = await _employeeTimecardService.AddChange(request);
            
            _snackbarErrorHandler.ShowResult(result, "Employee Timecard Changed", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Only the selection is updated; the EmployeeTimecards list is not touched here,
                // so any entry for this timecard in it is not replaced by this call.
                _dispatcher.Dispatch(new SelectEmployeeTimecardAction(result.Data!));
            }
            
            return result;
        }
    }
}
