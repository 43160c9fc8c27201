/*
 * Wraps three EarningCode endpoints of the API behind IEarningCodeService. Each method asks the
 * factory for a client of the shared ClientSettings.ApiClient registration, sends one request
 * under the EarningCode route and hands the response to Read, which produces the typed HttpResult
 * the caller receives. The class keeps no state of its own between calls.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Earning;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.EarningCode
{
    public interface IEarningCodeService
    {
        Task<HttpResult<EarningCodeDto>> Add(AddEarningCodeRequest request);
        Task<HttpResult<EarningCodeDto>> Get(Guid earningCodePId);
        Task<HttpResult<List<EarningCodeDto>>> GetAll(Guid? businessPId);
    }

    public class EarningCodeService(IHttpClientFactory factory) : IEarningCodeService
    {
        public async Task<HttpResult<List<EarningCodeDto>>> GetAll(Guid? businessPId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            // A null businessPId is interpolated as nothing, so the request carries businessPId=
            // with an empty value rather than leaving the parameter out.
            var response = await client.GetAsync($"{ControllerName.EarningCode}/GetAll?businessPId={businessPId}");

            return await response.Read<List<EarningCodeDto>>();
        }

        public async Task<HttpResult<EarningCodeDto>> Get(Guid earningCodePId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.EarningCode}/Get?batchPId={earningCodePId}");

            return await response.Read<EarningCodeDto>();
        }

        public async Task<HttpResult<EarningCodeDto>> Add(AddEarningCodeRequest request)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.PostAsJsonAsync($"{ControllerName.EarningCode}/Add", request);

            return await response.Read<EarningCodeDto>();
        }
    }
}
