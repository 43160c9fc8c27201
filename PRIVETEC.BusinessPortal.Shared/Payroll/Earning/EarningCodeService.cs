/*
 * Supports adding, fetching by id and listing earning codes, each as a single ApiService call with
 * a route from the nested Endpoints table. Add posts an AddEarningCodeRequest but receives an
 * EarningCodeDto, so its request and response types differ.
 */
using PRIVETEC.Shared.Client.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Earning;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Earning;

public class EarningCodeService : ApiService, IEarningCodeService
{
    public EarningCodeService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<EarningCodeDto>> Add(AddEarningCodeRequest request)
        => await PostAsync<AddEarningCodeRequest, EarningCodeDto>(Endpoints.ADD, request);

	/// <summary>
	/// The Guid here is non-nullable, so the query always carries a value: "earningCodePId=" plus
	/// the hyphenated Guid.
	/// </summary>
	public async Task<HttpResult<EarningCodeDto>> Get(Guid earningCodePId)
        => await GetAsync<EarningCodeDto>(Endpoints.GET, $"earningCodePId={earningCodePId}");

    public async Task<HttpResult<List<EarningCodeDto>>> GetAll(Guid? businessPId)
        => await GetAsync<List<EarningCodeDto>>(Endpoints.GET_ALL);

    public new static class Endpoints
    {
        private const string Controller = "EarningCode";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
    }
}
