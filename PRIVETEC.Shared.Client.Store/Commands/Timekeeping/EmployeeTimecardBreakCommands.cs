/*
 * Sends timecard break adds and break change requests to the break service and reports each
 * outcome via the snackbar handler. Both calls answer with an employee timecard rather than a
 * break, and on success with updateState set that timecard is dispatched as the selected timecard.
 * No store state is read, and the HttpResult is returned to the caller.
 */
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Fluxor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Timekeeping
{
    public class EmployeeTimecardBreakCommands(
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeeTimecardBreakService employeeTimecardBreakService)
    {
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IEmployeeTimecardBreakService _employeeTimecardBreakService = employeeTimecardBreakService;

        /// <summary>
        /// The input is a break, but what comes back and gets dispatched is an EmployeeTimecardDto,
        /// so callers read the result as a timecard.
        /// </summary>
        public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardBreakDto timecardBreak, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<EmployeeTimecardDto> result = await _employeeTimecardBreakService.Add(timecardBreak);
            
            _snackbarErrorHandler.ShowResult(result, "Employee Timecard Break Added", showSuccess);

            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new SelectEmployeeTimecardAction(result.Data!));
            }
            
            return result;
        }
        
        /// <summary>
        /// Sends a change request rather than a break DTO; the result handling matches Add and only
        /// the success message differs.
        /// </summary>
        public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardBreakChangeRequest request, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<EmployeeTimecardDto> result = await _employeeTimecardBreakService.AddChange(request);
            
            _snackbarErrorHandler.ShowResult(result, "Employee Timecard Break Changed", showSuccess);

            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new SelectEmployeeTimecardAction(result.Data!));
            }
            
            return result;
        }
    }
}
