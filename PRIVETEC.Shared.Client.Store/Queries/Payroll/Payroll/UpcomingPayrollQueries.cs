/*
 * Loads the upcoming payrolls from the service, reports the result through the snackbar handler,
 * and on success, unless updateState is false, dispatches the list to the store. Unlike the other
 * query classes, it reads no business or employee selection.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;

public class UpcomingPayrollQueries
{
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IUpcomingPayrollService _upcomingPayrollService;
    
    public UpcomingPayrollQueries(IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler, 
        IUpcomingPayrollService upcomingPayrollService)
    {
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _upcomingPayrollService = upcomingPayrollService;
    }
    
    
    public async Task<HttpResult<List<UpcomingPayroll>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // No business id or filter is sent, so the service alone decides which payrolls come back.
        var res = await _upcomingPayrollService.GetAll();
        _snackbarErrorHandler.ShowResult(res, "Upcoming Payrolls Fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            // The null-forgiving operator relies on a successful result carrying the list.
            _dispatcher.Dispatch(new UpdateUpcomingPayrollsAction(res.Data!));
        }
        
        return res;
    }
}
