/*
 * Launches employee self-onboarding in the browser and updates the Fluxor employee state once the
 * browser signals that onboarding closed. SelfOnboardEmployee records the employee, gets its
 * onboarding link and hands JS the URL and a reference to this instance. JS calls back
 * OnboardClosed through that reference to reload the employee. The callback depends on the
 * employee recorded by the first call on this same instance.
 */
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class EmployeeOnboardJsInterop
{
    public EmployeeOnboardJsInterop(
        IState<EmployeeState> employeeState,
        IDispatcher dispatcher,
        IJSRuntime jsRuntime,
        IOnboardService onboardService,
        EmployeeQueries employeeQueries)
    {
        _employeeState = employeeState;
        _dispatcher = dispatcher;
        _jsRuntime = jsRuntime;
        _employeeQueries = employeeQueries;
        _onboardService = onboardService;
    }

    /// <summary>
    /// Holds the employee from SelfOnboardEmployee so OnboardClosed knows whose record to fetch.
    /// </summary>
    private EmployeeDto? Employee { get; set; }

    private readonly IState<EmployeeState> _employeeState;
    private readonly IDispatcher _dispatcher;
    private readonly IJSRuntime _jsRuntime;
    private readonly IOnboardService _onboardService;
    private readonly EmployeeQueries _employeeQueries;

    public async Task<HttpResult<CheckOnboardLink>> SelfOnboardEmployee(EmployeeDto employee)
    {
        Employee = employee;
        var response = await _onboardService.GetEmployeeOnboardLink(employee.PublicId);
        // If the link request fails, its result is returned as is and no JS call is made.
        if (!response.Succeeded)
            return response;

        var componentRef = DotNetObjectReference.Create(this);
        await _jsRuntime.InvokeVoidAsync("CheckOnboard.onboard", componentRef, response.Data.Url);

        return response;
    }

    [JSInvokable("OnboardClosed")]
    public async Task OnboardClosed()
    {
        var response = await _employeeQueries.Get(Employee.PublicId);
        // A failed reload leaves the state unchanged.
        if (!response.Succeeded)
            return;

        // A selected employee is swapped for the reloaded record, and the employee list is left
        // alone.
        if (_employeeState.Value.SelectedEmployee is not null)
        {
            _dispatcher.Dispatch(new SelectEmployeeAction(response.Data));
            return;
        }

        // Replace gets a match on PublicId and the reloaded record; if no list is loaded, null is
        // dispatched.
        var employees = _employeeState.Value.Employees?.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
    }
}
