/*
 * Declares paper check calls for payroll items: PaperCheck returns FileData for a payrollItemId,
 * and UpdateCheckNumber submits a check number and returns the response.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IPayrollItemService
    {
        Task<HttpResult<FileData>> PaperCheck(string payrollItemId);
        Task<HttpResult<UpdatePayrollItemCheckNumberResponse>> UpdateCheckNumber(UpdatePayrollItemCheckNumberRequest request);
    }
}
