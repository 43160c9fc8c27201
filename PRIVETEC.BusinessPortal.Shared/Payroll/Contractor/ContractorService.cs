/*
 * Handles contractor records and their paystubs, forwarding each call to the ApiService GET or
 * POST helper with a route from the nested Endpoints table. A contractor is looked up either by
 * the contractorPId Guid or by the string contractorId that GetByCheckId uses. Listing goes
 * through POST with a GetAllContractorsRequest body. Sync is a plain GET that returns a list of
 * ContractorDto. The paystub calls return either paystub DTOs or the file data for a single
 * payroll.
 */
using PRIVETEC.Shared.Client.Payroll.Contractor;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.Contractor;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Contractor;

public class ContractorService : ApiService, IContractorService
{
    public ContractorService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<ContractorDto>> Add(ContractorDto contractor)
        => await PostAsync<ContractorDto, ContractorDto>(Endpoints.ADD, contractor);

    public async Task<HttpResult<List<ContractorDto>>> Sync() => await GetAsync<List<ContractorDto>>(Endpoints.SYNC);
    /// <summary>
    /// Interpolating a Guid? writes its hyphenated form. A null contractorPId leaves
    /// "contractorPId=" with an empty value.
    /// </summary>
    public async Task<HttpResult<ContractorDto>> Get(Guid? contractorPId) => await GetAsync<ContractorDto>(Endpoints.GET, $"contractorPId={contractorPId}");
    public async Task<HttpResult<ContractorDto>> GetByCheckId(string contractorId) => await GetAsync<ContractorDto>(Endpoints.GET_BY_CHECK_ID, "contractorId=" + contractorId);

    public async Task<HttpResult<List<ContractorDto>>> GetAll(GetAllContractorsRequest request) => await PostAsync<GetAllContractorsRequest, List<ContractorDto>>(Endpoints.GET_ALL, request);
    public async Task<HttpResult<ContractorDto>> Update(ContractorDto contractor) => await PostAsync<ContractorDto, ContractorDto>(Endpoints.UPDATE, contractor);

    public async Task<HttpResult<List<CheckContractorPaystub>>> Paystubs(Guid? contractorPId) => await GetAsync<List<CheckContractorPaystub>>(Endpoints.PAYSTUBS, $"contractorPId={contractorPId}");
    /// <summary>
    /// The two parameters are joined with "&amp;", as in "contractorPId={guid}&amp;payrollId=p1".
    /// payrollId is inserted exactly as given.
    /// </summary>
    public async Task<HttpResult<FileData>> PaystubPdf(Guid? contractorPId, string payrollId) => await GetAsync<FileData>(Endpoints.PAYSTUB_PDF, $"contractorPId={contractorPId}&payrollId={payrollId}");

	public new static class Endpoints
    {
        private const string Controller = "Contractor";
        public const string ADD = $"{Controller}/Add";
        public const string SYNC = $"{Controller}/Sync";
        public const string GET = $"{Controller}/Get";
        public const string GET_BY_CHECK_ID = $"{Controller}/GetByCheckId";
        public const string GET_ALL = $"{Controller}/GetAll";
        public const string UPDATE = $"{Controller}/Update";
        public const string PAYSTUBS = $"{Controller}/Paystubs";
        public const string PAYSTUB_PDF = $"{Controller}/PaystubPdf";
    }
}
