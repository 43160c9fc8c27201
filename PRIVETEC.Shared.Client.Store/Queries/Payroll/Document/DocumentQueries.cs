/*
 * Wraps the document service for the payroll client. Each method awaits one service call and
 * passes the result, a success message and the showSuccess flag to the snackbar handler. On
 * success it then either saves the returned file through the downloader interop or dispatches an
 * update action to the Fluxor store. The CSV and list queries read the selected business at call
 * time. The PDF queries take a document from an earlier list call and fetch its file by id. Every
 * method returns the service result unchanged, so callers can still act on a failure or on data
 * that was neither saved nor stored.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase.Actions;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.General;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;

/// <summary>
/// Query layer for business-level documents. Every query scopes itself to the business selected
/// when the call starts; with none selected the service receives a null id.
/// </summary>
public class DocumentQueries
{
    /// <summary>
    /// Its Value is read inside each call and never cached, so a query always targets whichever
    /// business is selected when it starts.
    /// </summary>
    private readonly IState<BusinessState> _businessState;
    /// <summary>
    /// Only the four list queries use the dispatcher; the CSV and PDF methods never touch store
    /// state.
    /// </summary>
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    /// <summary>
    /// Used by the CSV and PDF methods to hand the returned file data to the browser.
    /// </summary>
    private readonly IDownloaderInterop _downloaderInterop;
    private readonly IDocumentService _documentService;
    
    /// <summary>
    /// The constructor only stores the injected services, so creating the class sends no requests
    /// and changes no state.
    /// </summary>
    public DocumentQueries(IState<BusinessState> businessState, IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler, IDownloaderInterop downloaderInterop, 
        IDocumentService documentService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _documentService = documentService;
        _downloaderInterop = downloaderInterop;
    }
    
    public async Task<HttpResult<FileData>> EmployeeJournalCsv(bool showSuccess = false, bool download = true)
    {
        // A fresh request is built per call, so the journal always follows the current selection
        // rather than any stored request.
        var request = new CheckJournalRequest
        {
            BusinessPId = _businessState.Value.SelectedBusiness?.PublicId
        };
        
        // The journal calls wrap the business id in a CheckJournalRequest, while the other queries
        // pass the id directly.
        var response = await _documentService.EmployeeJournalCsv(request);
        _snackbarErrorHandler.ShowResult(response, "Employee Journal fetched", showSuccess);
        
        // Passing download false lets callers inspect or reuse the file data without triggering a
        // browser download.
        if (response.Succeeded && download)
        {
            // The null-forgiving operator relies on a succeeded result carrying data. The file
            // name is fixed, so every employee journal is saved under the same base name.
            await _downloaderInterop.DownloadFile(response.Data!, "Employee Journal", FileExtensionName.CSV);
        }
        
        // The same result is returned on failure, so callers must check Succeeded themselves.
        return response;
    }
    
    public async Task<HttpResult<FileData>> ContractorJournalCsv(bool showSuccess = false, bool download = true)
    {
        // This is the same request shape as the employee journal; only the service method, the
        // message and the file name differ.
        var request = new CheckJournalRequest
        {
            BusinessPId = _businessState.Value.SelectedBusiness?.PublicId
        };
        
        var response = await _documentService.ContractorJournalCsv(request);
        _snackbarErrorHandler.ShowResult(response, "Contractor Journal fetched", showSuccess);
        
        if (response.Succeeded && download)
        {
            await _downloaderInterop.DownloadFile(response.Data!, "Contractor Journal", FileExtensionName.CSV);
        }
        
        return response;
    }
    
    /// <summary>
    /// A null year is passed through unchanged for the service to interpret.
    /// </summary>
    public async Task<HttpResult<FileData>> W2PreviewCsv(int? year = null, bool includeIds = true, bool showSuccess = false, bool download = true)
    {
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        // includeIds defaults to true and is forwarded as is. This is the only query here with
        // that option.
        var response = await _documentService.W2PreviewCsv(businessPId, year, includeIds);
        _snackbarErrorHandler.ShowResult(response, "W2 Preview fetched", showSuccess);
        
        if (response.Succeeded && download)
        {
            await _downloaderInterop.DownloadFile(response.Data!, "W2 Preview", FileExtensionName.CSV);
        }
        
        return response;
    }
    
    public async Task<HttpResult<FileData>> W4ExemptStatusCsv(int? year = null, bool showSuccess = false, bool download = true)
    {
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        // Unlike the W2 preview, this call takes only the business and year.
        var response = await _documentService.W4ExemptStatusCsv(businessPId, year);
        _snackbarErrorHandler.ShowResult(response, "W4 Exempt Status fetched", showSuccess);
        
        if (response.Succeeded && download)
        {
            await _downloaderInterop.DownloadFile(response.Data!, "W4 Exempt Status", FileExtensionName.CSV);
        }
        
        return response;
    }
    
    public async Task<HttpResult<List<CheckCompanyAuthorizationDocument>>> CompanyAuthorizationDocuments(
        int? year = null, bool showSuccess = false, bool download = true)
    {
        // As with the CSV queries, a null year goes to the service unchanged.
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _documentService.CompanyAuthorizationDocuments(businessPId, year);
        _snackbarErrorHandler.ShowResult(response, "Company Authorization Documents fetched", showSuccess);
        
        // Here the download flag controls the state update instead; no file is saved by this
        // method.
        if (response.Succeeded && download)
        {
            _dispatcher.Dispatch(new UpdateCompanyAuthorizationDocumentsAction(response.Data!));
        }
        
        return response;
    }
    
    public async Task<HttpResult<List<CheckCompanyTaxDocument>>> CompanyTaxDocuments(
        int? year = null, Quarter? quarter = null, bool showSuccess = false, bool download = true)
    {
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        // Only the company tax documents accept a quarter. A null quarter, like a null year, is
        // forwarded unchanged.
        var response = await _documentService.CompanyTaxDocuments(businessPId, year, quarter);
        _snackbarErrorHandler.ShowResult(response, "Company Tax Documents fetched", showSuccess);
        
        // As above, download false skips the dispatch, leaving the previous company tax documents
        // in state.
        if (response.Succeeded && download)
        {
            _dispatcher.Dispatch(new UpdateCompanyTaxDocumentsAction(response.Data!));
        }
        
        return response;
    }
    
    /// <summary>
    /// The flag here is named updateState rather than download, but it plays the same role of
    /// gating the dispatch.
    /// </summary>
    public async Task<HttpResult<List<CheckEmployeeTaxDocument>>> EmployeeTaxDocuments(
        int? year = null, bool showSuccess = false, bool updateState = true)
    {
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        // Named argument so year binds to its parameter and not to the employee id slot used by
        // EmployeeQueries.
        var res = await _documentService.EmployeeTaxDocuments(businessPId, year: year);
        // The employee and contractor list queries use the same message, so the notice does not
        // say which list was fetched.
        _snackbarErrorHandler.ShowResult(res, "Documents fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            // Nothing is written to state on failure, so the last successful list stays in the
            // store.
            _dispatcher.Dispatch(new UpdateEmployeeTaxDocumentsAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<List<CheckContractorTaxDocument>>> ContractorTaxDocuments(
        int? year = null, bool showSuccess = false, bool updateState = true)
    {
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        // Named year argument, matching the employee tax document call.
        var res = await _documentService.ContractorTaxDocuments(businessPId, year: year);
        _snackbarErrorHandler.ShowResult(res, "Documents fetched", showSuccess);

        if (res.Succeeded && updateState)
        {
            // This dispatches the contractor list action, which is separate from the employee one,
            // so the two lists are kept apart in state.
            _dispatcher.Dispatch(new UpdateContractorTaxDocumentsAction(res.Data!));
        }
        
        return res;
    }
    
    public async Task<HttpResult<FileData>> CompanyAuthorizationDocumentPdf(CheckCompanyAuthorizationDocument document,
        bool showSuccess = false, bool download = true)
    {
        // The document is dereferenced before the request, so a null argument throws
        // NullReferenceException and no call is made. The business selection is not read here;
        // only the document id is sent.
        var response = await _documentService.CompanyAuthorizationDocumentPdf(document.DocumentId);
        _snackbarErrorHandler.ShowResult(response, "Company Authorization Document fetched", showSuccess);

        if (response.Succeeded && download)
        {
            // The document label becomes the file name, so a label containing characters a browser
            // rejects affects the saved name.
            await _downloaderInterop.DownloadFile(response.Data!, document.Label, FileExtensionName.PDF);
        }
        
        return response;
    }
    
    public async Task<HttpResult<FileData>> CompanyTaxDocumentPdf(CheckCompanyTaxDocument document, bool showSuccess = false, bool download = true)
    {
        // The id comes from a document returned by CompanyTaxDocuments, so that list is normally
        // fetched first.
        var response = await _documentService.CompanyTaxDocumentPdf(document.DocumentId);
        _snackbarErrorHandler.ShowResult(response, "Company Tax Document fetched", showSuccess);
        
        if (response.Succeeded && download)
        {
            // The file is named after the document label, the same as in the authorization PDF
            // above.
            await _downloaderInterop.DownloadFile(response.Data!, document.Label, FileExtensionName.PDF);
        }
        
        return response;
    }
    
    public async Task<HttpResult<FileData>> EmployeeTaxDocumentPdf(CheckEmployeeTaxDocument document, bool showSuccess = false)
    {
        // The message does not name the document type, matching the employee and contractor list
        // queries.
        var response = await _documentService.EmployeeTaxDocumentPdf(document.DocumentId);
        _snackbarErrorHandler.ShowResult(response, "Document fetched", showSuccess);

        // Employee and contractor PDFs always download on success; there is no download flag on
        // these two.
        if (response.Succeeded)
        {
            await _downloaderInterop.DownloadFile(response.Data!, document.Label, FileExtensionName.PDF);
        }
        
        return response;
    }
    
    public async Task<HttpResult<FileData>> ContractorTaxDocumentPdf(CheckContractorTaxDocument document, bool showSuccess = false)
    {
        var response = await _documentService.ContractorTaxDocumentPdf(document.DocumentId);
        _snackbarErrorHandler.ShowResult(response, "Document fetched", showSuccess);

        if (response.Succeeded)
        {
            await _downloaderInterop.DownloadFile(response.Data!, document.Label, FileExtensionName.PDF);
        }
        
        // The result is returned after any download has been awaited, so a caller awaiting this
        // method sees the download already started.
        return response;
    }
}
