/*
 * Calls the employee endpoints through the ApiService base. Writes and the filtered list go
 * through PostAsync with a request body, single lookups and paystub calls go through GetAsync with
 * a query string passed as a second argument, and regenerating an employee code goes out through
 * PatchAsync. Code-related paths come from IEmployeeService.Endpoints.CODE rather than literals.
 * No state is kept beyond the HttpClient passed to the base.
 */
using System.Net.Http.Json;

using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Requests.Payroll.Employee;


namespace PRIVETEC.Shared.Client.Payroll.Employee
{
    public class EmployeeService : ApiService, IEmployeeService
    {
        // ***********************************************************************
        public EmployeeService(HttpClient httpClient) : base(httpClient)
        {

        }
        // ***********************************************************************
        public async Task<HttpResult<EmployeeDto>> Add(EmployeeDto employee)
        {
            return await PostAsync<EmployeeDto, EmployeeDto>("Employee/Add", employee);
        }
        // ***********************************************************************
        public async Task<HttpResult<List<EmployeeDto>>> Sync()
        {
            // Sync sends no parameters and gets a list of employees back.
            return await GetAsync<List<EmployeeDto>>("Employee/Sync");
        }
        // ***********************************************************************
        public async Task<HttpResult<EmployeeDto>> Get(Guid? employeePId)
        {
            // The query is built by interpolation, so a null employeePId sends "employeePId=" with
            // an empty value; Paystubs below builds its query the same way.
            return await GetAsync<EmployeeDto>($"Employee/Get", $"employeePId={employeePId}");
        }
        // ***********************************************************************
        public async Task<HttpResult<EmployeeDto>> GetByCheckId(string employeeId)
        {
            // Looks an employee up by a string id rather than the nullable Guid used by Get; a
            // null string also yields an empty "employeeId=" value.
            return await GetAsync<EmployeeDto>($"Employee/GetByCheckId", $"employeeId=" + employeeId);
        }
        // ***********************************************************************
        public async Task<HttpResult<EmployeeDto>> GetByCode(Guid? businessId, string code)
        {
            // The full path, including both values, comes from the interface's CODE helper, so no
            // separate query string is passed.
            return await GetAsync<EmployeeDto>(IEmployeeService.Endpoints.CODE(businessId, code));
        }
        // ***********************************************************************
        public async Task<HttpResult<List<EmployeeDto>>> GetAll(GetAllEmployeesRequest request)
        {
            return await PostAsync<GetAllEmployeesRequest, List<EmployeeDto>>("Employee/GetAll", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<EmployeeDto>> Update(EmployeeDto employee)
        {
            return await PostAsync<EmployeeDto, EmployeeDto>("Employee/Update", employee);
        }
        // ***********************************************************************
        public async Task<HttpResult<List<CheckEmployeePaystub>>> Paystubs(Guid? employeePId)
        {
            return await GetAsync<List<CheckEmployeePaystub>>($"Employee/Paystubs", $"employeePId={employeePId}");
        }
        // ***********************************************************************
        public async Task<HttpResult<FileData>> PaystubPdf(Guid? employeePId, string payrollId)
        {
            // Both values go into one query string joined by '&', e.g.
            // "employeePId={guid}&payrollId=p1".
            return await GetAsync<FileData>($"Employee/PaystubPdf", $"employeePId={employeePId}&payrollId={payrollId}");
        }
        // ***********************************************************************
        public async Task<HttpResult<string>> RegenerateCode(Shared.Payroll.Employees.RegenerateEmployeeCodeRequest request, Guid? businessId, Guid? employeeId)
        {
            // The same CODE helper name is called here with the employee id in place of a code,
            // and the request goes out as a PATCH whose result is read as a string.
            return await this.PatchAsync<Shared.Payroll.Employees.RegenerateEmployeeCodeRequest, string>(IEmployeeService.Endpoints.CODE(businessId, employeeId), request);
        }
    }
}
