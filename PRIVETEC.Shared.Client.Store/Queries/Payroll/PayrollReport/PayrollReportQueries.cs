/*
 * Loads the payrolls for a payroll report. It builds a filter from the selected business and the
 * report's date range, sends it through the report service, and reports the result on the
 * snackbar. On success it dispatches the list into the report state. Both states are read when
 * GetAll runs, so a new date range must be stored before calling it.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;

public class PayrollReportQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<PayrollReportState> _payrollReportState;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IDispatcher           _dispatcher;
    private readonly IPayrollReportService    _payrollReportService;

    public PayrollReportQueries(IState<BusinessState> businessState, IState<PayrollReportState> payrollReportState, ISnackbarErrorHandler                              snackbarErrorHandler, IDispatcher dispatcher, IPayrollReportService payrollReportService)
    {
        _businessState             = businessState;
        _payrollReportState = payrollReportState;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _dispatcher                = dispatcher;
        _payrollReportService            = payrollReportService;
    }
    
    public async Task<HttpResult<List<CheckPayroll>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // A new request is built on every call, so no filter values carry over between calls. The
        // report state's Start becomes PaydayAfter and End becomes PaydayBefore. A missing
        // business leaves CompanyId null.
        var request = new GetAllPayrollRequest()
        {
            CompanyId = _businessState.Value.SelectedBusiness?.CheckCompanyId,
            PaydayAfter = _payrollReportState.Value.Start,
            PaydayBefore = _payrollReportState.Value.End,
        };
        
        
        // Api Request
        var result = await _payrollReportService.Payrolls(request);
         
        _snackbarErrorHandler.ShowResult(result, $"Payrolls fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateReportPayrollsAction(result.Data));
        return result;
    }
}
