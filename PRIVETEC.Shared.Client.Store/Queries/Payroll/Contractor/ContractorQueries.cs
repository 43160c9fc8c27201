/*
 * Loads contractor data from the contractor and document services and mirrors the results into the
 * Fluxor store. Get and GetByCheckId differ only in the identifier they look up by, and both
 * dispatch the result through UpdateContractorAction. GetAll builds its request from the caller,
 * the stored request and the selected business, then dispatches the contractor list. Paystubs and
 * ContractorTaxDocuments work on the contractor selected in ContractorState, attach their results
 * to it and redispatch it. PaystubPdf downloads a file instead of touching state. Every method
 * reports through the snackbar handler before acting and returns the response.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Contractor;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.Contractor;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;

public class ContractorQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<ContractorState> _contractorState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IDownloaderInterop _downloaderInterop;
    private readonly IContractorService _contractorService;
    private readonly IDocumentService _documentService;

    public ContractorQueries(IState<BusinessState> businessState, IState<ContractorState> contractorState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IDownloaderInterop downloaderInterop,
        IContractorService contractorService, IDocumentService documentService)
    {
        _businessState = businessState;
        _contractorState = contractorState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _downloaderInterop = downloaderInterop;
        _contractorService = contractorService;
        _documentService = documentService;
    }

    public async Task<HttpResult<ContractorDto>> Get(Guid? contractorPId,
        bool showSuccess = false, bool updateState = true)
    {
        var response = await _contractorService.Get(contractorPId);
        _snackbarErrorHandler.ShowResult(response, "Contractor fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateContractorAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<ContractorDto>> GetByCheckId(string contractorId,
        bool showSuccess = false, bool updateState = true)
    {
        var response = await _contractorService.GetByCheckId(contractorId);
        _snackbarErrorHandler.ShowResult(response, "Contractor fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateContractorAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<ContractorDto>>> GetAll(GetAllContractorsRequest? request = null,
        bool showSuccess = false, bool updateState = true)
    {
        // With no argument, the request held in ContractorState is used. The next line then
        // supplies the selected business only when the request has no BusinessPId, so an explicit
        // BusinessPId is kept.
        request ??= _contractorState.Value.GetAllContractorsRequest;
        request.BusinessPId ??= _businessState.Value.SelectedBusiness?.PublicId;

        var response = await _contractorService.GetAll(request);
        _snackbarErrorHandler.ShowResult(response, "Contractors fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateContractorsAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<CheckContractorPaystub>>> Paystubs(bool showSuccess = false,
        bool updateState = true)
    {
        // With no contractor selected, the service is still called with a null id, but nothing is
        // dispatched afterwards.
        var contractor = _contractorState.Value.SelectedContractor;
        var contractorPId = contractor?.PublicId;
        var response = await _contractorService.Paystubs(contractorPId);
        _snackbarErrorHandler.ShowResult(response, "Paystubs fetched",
            showSuccess);

        if (response.Succeeded && updateState && contractor is not null)
        {
            // Writes the paystubs onto the selected contractor object, then dispatches that
            // contractor so the store carries the new list.
            contractor.Paystubs = response.Data;
            _dispatcher.Dispatch(new UpdateContractorAction(contractor));
        }

        return response;
    }

    public async Task<HttpResult<FileData>> PaystubPdf(Guid? contractorPId, string? payrollId, bool showSuccess = false)
    {
        // The file is downloaded only on success, named "Paystub" with the PDF extension. This
        // method makes no state update, and showSuccess is its only option.
        var response = await _contractorService.PaystubPdf(contractorPId, payrollId);
        _snackbarErrorHandler.ShowResult(response, "Paystub fetched", showSuccess);
        if (response.Succeeded)
        {
            await _downloaderInterop.DownloadFile(response.Data, "Paystub", FileExtensionName.PDF);
        }

        return response;
    }

    public async Task<HttpResult<List<CheckContractorTaxDocument>>> ContractorTaxDocuments(bool showSuccess = false,
        bool updateState = true)
    {
        var contractor = _contractorState.Value.SelectedContractor;
        var contractorPId = contractor?.PublicId;
        // Only the contractor id is supplied; the first and third arguments are passed as null.
        var response = await _documentService.ContractorTaxDocuments(null, contractorPId, null);
        _snackbarErrorHandler.ShowResult(response, "Documents fetched",
            showSuccess);

        // As in Paystubs, the documents are set on the selected contractor and the whole
        // contractor is redispatched. With no selection, the result is only returned.
        if (response.Succeeded && updateState && contractor is not null)
        {
            contractor.TaxDocuments = response.Data;
            _dispatcher.Dispatch(new UpdateContractorAction(contractor));
        }

        return response;
    }
}
