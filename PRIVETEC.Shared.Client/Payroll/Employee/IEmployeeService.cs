/*
 * Declares the employee calls: add, sync, lookups by id, by check id or by code, filtered listing,
 * update, paystubs, paystub PDF and code regeneration. Endpoints holds two path styles: fixed
 * "Employee/<action>" constants and per-business paths built from ids.
 */
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Employees;
using PRIVETEC.Shared.Requests.Payroll.Employee;

namespace PRIVETEC.Shared.Client.Payroll.Employee;

public interface IEmployeeService
{
    Task<HttpResult<EmployeeDto>> Add(EmployeeDto employee);
    /// <summary>
    /// Sync takes no arguments and returns a list of employees.
    /// </summary>
    Task<HttpResult<List<EmployeeDto>>> Sync();
    Task<HttpResult<EmployeeDto>> Get(Guid? employeePId);
    Task<HttpResult<EmployeeDto>> GetByCheckId(string employeeId);
    Task<HttpResult<EmployeeDto>> GetByCode(Guid? businessId, string code);
    Task<HttpResult<List<EmployeeDto>>> GetAll(GetAllEmployeesRequest request);
    Task<HttpResult<EmployeeDto>> Update(EmployeeDto employee);
    Task<HttpResult<List<CheckEmployeePaystub>>> Paystubs(Guid? employeePId);
    /// <summary>
    /// Returns FileData, the same type that IDownloaderInterop.DownloadFile accepts, so a fetched
    /// PDF can be passed straight to it.
    /// </summary>
    Task<HttpResult<FileData>> PaystubPdf(Guid? employeePId, string payrollId);
    /// <summary>
    /// Takes the business and employee ids beside the request; CODE(Guid?, Guid?) below builds a
    /// path from exactly these two values.
    /// </summary>
    Task<HttpResult<string>> RegenerateCode(RegenerateEmployeeCodeRequest request, Guid? businessId, Guid? employeeId);
    public static class Endpoints
    {
        /// <summary>
        /// BASE_PATH is used only by the two CODE builders, not by the "Employee/" constants.
        /// </summary>
        const string BASE_PATH = "employees";

        const string CONTROLLER = "Employee";

        public const string ADD = $"{CONTROLLER}/Add";

        public const string SYNC = $"{CONTROLLER}/Sync";

        public const string GET = $"{CONTROLLER}/Get";

        public const string GET_BY_CHECK_ID = $"{CONTROLLER}/GetByCheckId";

        public const string GET_ALL = $"{CONTROLLER}/GetAll";

        public const string UPDATE = $"{CONTROLLER}/Update";

        public const string PAYSTUBS = $"{CONTROLLER}/Paystubs";

        public const string PAYSTUB_PDF = $"{CONTROLLER}/PaystubPdf";

        /// <summary>
        /// Example: businessId b and employeeId e give "b/payroll/employees/e/code". A null Guid?
        /// turns into an empty string, so a null businessId gives "/payroll/employees/e/code".
        /// </summary>
        public static string CODE(Guid? businessId, Guid? employeeId) => $"{businessId}/payroll/{BASE_PATH}/{employeeId}/code";

        /// <summary>
        /// Unlike the overload above, there is no "/code" suffix: b and "X1" give
        /// "b/payroll/employees/X1". A bare null as the second argument is ambiguous between the
        /// two overloads and does not compile unless it is cast.
        /// </summary>
        public static string CODE(Guid? businessId, string code) => $"{businessId}/payroll/{BASE_PATH}/{code}";
    }
}
