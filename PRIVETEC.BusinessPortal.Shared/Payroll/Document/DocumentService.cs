/*
 * Fetches payroll reports and tax paperwork, each method making one ApiService call to a route in
 * the nested Endpoints table. The journal exports POST a CheckJournalRequest and get FileData
 * back. The CSV previews, document listings and PDF downloads are GETs whose filters go in the
 * query string. The listing and PDF calls come in four matching groups: company tax, company
 * authorization, employee tax and contractor tax. The listing methods return document DTOs, and
 * the Pdf methods fetch one document's file by a string documentId.
 */
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.General;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Document;

public class DocumentService : ApiService, IDocumentService
{
    public DocumentService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<FileData>> EmployeeJournalCsv(CheckJournalRequest request) => await PostAsync<CheckJournalRequest, FileData>(Endpoints.EMPLOYEE_JOURNAL_CSV, request);
    public async Task<HttpResult<FileData>> ContractorJournalCsv(CheckJournalRequest request) => await PostAsync<CheckJournalRequest, FileData>(Endpoints.CONTRACTOR_JOURNAL_CSV, request);
    /// <summary>
    /// Both values are interpolated, so year 2023 with the default gives
    /// "year=2023&amp;includeIds=True", since a bool formats as True or False. A null year leaves
    /// "year=" empty.
    /// </summary>
    public async Task<HttpResult<FileData>> W2PreviewCsv(Guid? businessPId, int? year, bool includeIds = true) => await GetAsync<FileData>(Endpoints.W2_PREVIEW_CSV, $"year={year}&includeIds={includeIds}");
    public async Task<HttpResult<FileData>> W4ExemptStatusCsv(Guid? businessPId, int? year) => await GetAsync<FileData>(Endpoints.W4_EXEMPT_STATUS_CSV, $"year={year}");
    /// <summary>
    /// Quarter is written by its enum member name. A null quarter or year leaves that value empty,
    /// as in "year=2024&amp;quarter=".
    /// </summary>
    public async Task<HttpResult<List<CheckCompanyTaxDocument>>> CompanyTaxDocuments(Guid? businessPId, int? year, Quarter? quarter) => await GetAsync<List<CheckCompanyTaxDocument>>(Endpoints.COMPANY_TAX_DOCUMENTS, $"year={year}&quarter={quarter}");
    public async Task<HttpResult<List<CheckCompanyAuthorizationDocument>>> CompanyAuthorizationDocuments(Guid? businessPId, int? year) => await GetAsync<List<CheckCompanyAuthorizationDocument>>(Endpoints.COMPANY_AUTHORIZATION_DOCUMENTS, $"year={year}");
    /// <summary>
    /// The person filter comes first, as in "employeePId={guid}&amp;year=2024".
    /// ContractorTaxDocuments below builds the same shape with contractorPId.
    /// </summary>
    public async Task<HttpResult<List<CheckEmployeeTaxDocument>>> EmployeeTaxDocuments(Guid? businessPId, Guid? employeePId, int? year) => await GetAsync<List<CheckEmployeeTaxDocument>>(Endpoints.EMPLOYEE_TAX_DOCUMENTS, $"employeePId={employeePId}&year={year}");
    public async Task<HttpResult<List<CheckContractorTaxDocument>>> ContractorTaxDocuments(Guid? businessPId, Guid? contractorPId, int? year) => await GetAsync<List<CheckContractorTaxDocument>>(Endpoints.CONTRACTOR_TAX_DOCUMENTS, $"contractorPId={contractorPId}&year={year}");
    /// <summary>
    /// The documentId string is appended unchanged after "documentId=", the same pattern the other
    /// three Pdf methods use.
    /// </summary>
    public async Task<HttpResult<FileData>> CompanyAuthorizationDocumentPdf(string documentId) => await GetAsync<FileData>(Endpoints.COMPANY_AUTHORIZATION_DOCUMENT_PDF, "documentId=" + documentId);
    public async Task<HttpResult<FileData>> CompanyTaxDocumentPdf(string documentId) => await GetAsync<FileData>(Endpoints.COMPANY_TAX_DOCUMENT_PDF, "documentId=" + documentId);
    public async Task<HttpResult<FileData>> EmployeeTaxDocumentPdf(string documentId) => await GetAsync<FileData>(Endpoints.EMPLOYEE_TAX_DOCUMENT_PDF, "documentId=" + documentId);
    public async Task<HttpResult<FileData>> ContractorTaxDocumentPdf(string documentId) => await GetAsync<FileData>(Endpoints.CONTRACTOR_TAX_DOCUMENT_PDF, "documentId=" + documentId);

    /// <summary>
    /// Each constant joins the Controller prefix to an action name equal to the calling method's
    /// name, so W2_PREVIEW_CSV is "Document/W2PreviewCsv".
    /// </summary>
    public new static class Endpoints
    {
        private const string Controller = "Document";
        public const string EMPLOYEE_JOURNAL_CSV = $"{Controller}/EmployeeJournalCsv";
        public const string CONTRACTOR_JOURNAL_CSV = $"{Controller}/ContractorJournalCsv";
        public const string W2_PREVIEW_CSV = $"{Controller}/W2PreviewCsv";
        public const string W4_EXEMPT_STATUS_CSV = $"{Controller}/W4ExemptStatusCsv";
        public const string COMPANY_AUTHORIZATION_DOCUMENTS = $"{Controller}/CompanyAuthorizationDocuments";
        public const string COMPANY_TAX_DOCUMENTS = $"{Controller}/CompanyTaxDocuments";
        public const string EMPLOYEE_TAX_DOCUMENTS = $"{Controller}/EmployeeTaxDocuments";
		public const string CONTRACTOR_TAX_DOCUMENTS = $"{Controller}/ContractorTaxDocuments";
		public const string COMPANY_AUTHORIZATION_DOCUMENT_PDF = $"{Controller}/CompanyAuthorizationDocumentPdf";
		public const string COMPANY_TAX_DOCUMENT_PDF = $"{Controller}/CompanyTaxDocumentPdf";
		public const string EMPLOYEE_TAX_DOCUMENT_PDF = $"{Controller}/EmployeeTaxDocumentPdf";
        public const string CONTRACTOR_TAX_DOCUMENT_PDF = $"{Controller}/ContractorTaxDocumentPdf";
    }
}
