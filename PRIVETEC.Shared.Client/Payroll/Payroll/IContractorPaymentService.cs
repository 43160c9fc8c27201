/*
 * Declares paper check calls for contractor payments: one fetches FileData for a
 * contractorPaymentId, and the other submits a check number update and returns its response, each
 * wrapped in an HttpResult.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IContractorPaymentService
    {
        Task<HttpResult<FileData>> PaperCheck(string contractorPaymentId);
        Task<HttpResult<UpdateContractorPaymentCheckNumberResponse>> UpdateCheckNumber(UpdateContractorPaymentCheckNumberRequest request);
    }
}
