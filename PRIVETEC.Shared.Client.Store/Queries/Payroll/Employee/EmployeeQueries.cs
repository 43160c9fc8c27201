/*
 * Wraps the employee and document services for the client store: each call awaits a service
 * result, hands it to the snackbar handler, and on success either dispatches an employee action or
 * starts a file download. Get and GetByCheckId dispatch the fetched employee. GetAll sends its
 * result as the employee list. Paystubs and EmployeeTaxDocuments read SelectedEmployee from
 * EmployeeState, attach the fetched data to that object and dispatch it again, so they expect an
 * employee to be selected first. PaystubPdf only downloads and never changes state.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;

public class EmployeeQueries(IState<BusinessState> businessState, IState<EmployeeState> employeeState, IDispatcher dispatcher, 
    ISnackbarErrorHandler snackbarErrorHandler, IDownloaderInterop downloaderInterop, 
    IEmployeeService employeeService, IDocumentService documentService)
{
    public async Task<HttpResult<EmployeeDto>> Get(Guid? employeePId, bool showSuccess = false, bool updateState = true)
    {
        var res = await employeeService.Get(employeePId);
        snackbarErrorHandler.ShowResult(res, "Employee fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            dispatcher.Dispatch(new UpdateEmployeeAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<EmployeeDto>> GetByCheckId(string employeeId, bool showSuccess = false, bool updateState = true)
    {
        var res = await employeeService.GetByCheckId(employeeId);
        snackbarErrorHandler.ShowResult(res, "Employee fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            dispatcher.Dispatch(new UpdateEmployeeAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<List<EmployeeDto>>> GetAll(GetAllEmployeesRequest? request = null, bool showSuccess = false, bool updateState = true)
    {
        // With no request passed, the request object held in EmployeeState is used itself, not a
        // new one.
        request ??= employeeState.Value.GetAllEmployeesRequest;
        // Because of that, a business id filled in here is written onto the stored request and is
        // already set on later calls.
        request.BusinessPId ??= businessState.Value.SelectedBusiness?.PublicId;
        
        var res = await employeeService.GetAll(request);
        snackbarErrorHandler.ShowResult(res, "Employees Fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            dispatcher.Dispatch(new UpdateEmployeesAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<List<CheckEmployeePaystub>>> Paystubs(bool showSuccess = false, bool updateState = true)
    {
        var employee = employeeState.Value.SelectedEmployee;
        // With no employee selected, a null id is still sent to the service.
        var res = await employeeService.Paystubs(employee?.PublicId);
        snackbarErrorHandler.ShowResult(res, "Paystubs fetched", showSuccess);

        // The null check stops a fetch made without a selected employee from being stored
        // anywhere.
        if (res.Succeeded && updateState && employee is not null)
        {
            // The employee instance taken from state gets the paystubs assigned before it is
            // dispatched back.
            employee.Paystubs = res.Data!;
            dispatcher.Dispatch(new UpdateEmployeeAction(employee));
        }
        
        return res;
    }
    
    public async Task<HttpResult<FileData>> PaystubPdf(Guid? employeePId, string payrollId, bool showSuccess = false)
    {
        var response = await employeeService.PaystubPdf(employeePId, payrollId);
        snackbarErrorHandler.ShowResult(response, "Paystub fetched", showSuccess);

        if (response.Succeeded)
        {
            // A successful response is saved through the interop under the name "Paystub" with a
            // PDF extension. A failed one only reaches the snackbar handler.
            await downloaderInterop.DownloadFile(response.Data!, "Paystub", FileExtensionName.PDF);
        }
        
        return response;
    }
    
    public async Task<HttpResult<List<CheckEmployeeTaxDocument>>> EmployeeTaxDocuments(bool showSuccess = false, bool updateState = true)
    {
        var employee = employeeState.Value.SelectedEmployee;
        // Both ids come from the current selections, and either may be null when nothing is
        // selected.
        var res = await documentService.EmployeeTaxDocuments(businessState.Value.SelectedBusiness?.PublicId, employeePId: employee?.PublicId);
        snackbarErrorHandler.ShowResult(res, "Documents fetched", showSuccess);

        if (res.Succeeded && updateState && employee is not null)
        {
            // As with paystubs, the documents are set on the selected employee object, which is
            // then dispatched.
            employee.TaxDocuments = res.Data!;
            dispatcher.Dispatch(new UpdateEmployeeAction(employee));
        }
        
        return res;
    }
    
}
