/*
 * Declares asynchronous payroll document retrievals of two kinds: CSV exports and PDFs returned as
 * FileData, and metadata lists of company, authorization, employee and contractor tax documents.
 * The lists are filtered by business and optionally by year, quarter, employee or contractor,
 * while each PDF is fetched by a string document id.
 */
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.General;

namespace PRIVETEC.Shared.Client.Payroll.Document;

public interface IDocumentService
{
    Task<HttpResult<FileData>> EmployeeJournalCsv( CheckJournalRequest request );
    Task<HttpResult<FileData>> ContractorJournalCsv( CheckJournalRequest request );
    /// <summary>
    /// includeIds defaults to true when a caller omits it.
    /// </summary>
    Task<HttpResult<FileData>> W2PreviewCsv( Guid? businessPId, int? year, bool includeIds = true );
    Task<HttpResult<FileData>> W4ExemptStatusCsv( Guid? businessPId, int? year );
    Task<HttpResult<List<CheckCompanyTaxDocument>>> CompanyTaxDocuments( Guid? businessPId, int? year, Quarter? quarter );
    Task<HttpResult<List<CheckCompanyAuthorizationDocument>>> CompanyAuthorizationDocuments( Guid? businessPId, int? year );
    /// <summary>
    /// Omitting the employee and year leaves both null.
    /// </summary>
    Task<HttpResult<List<CheckEmployeeTaxDocument>>> EmployeeTaxDocuments( Guid? businessPId, Guid? employeePId = null, int? year = null );
    Task<HttpResult<List<CheckContractorTaxDocument>>> ContractorTaxDocuments( Guid? businessPId, Guid? contractorPId = null, int? year = null );
    Task<HttpResult<FileData>> CompanyTaxDocumentPdf( string documentId );
    Task<HttpResult<FileData>> CompanyAuthorizationDocumentPdf( string documentId );
    Task<HttpResult<FileData>> EmployeeTaxDocumentPdf( string documentId );
    Task<HttpResult<FileData>> ContractorTaxDocumentPdf( string documentId );
}
