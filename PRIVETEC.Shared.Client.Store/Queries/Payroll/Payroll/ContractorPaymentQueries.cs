/*
 * Fetches a contractor payment's paper check as file data and, on success, passes it to the
 * downloader interop. The snackbar is shown before the download, and the download is awaited, so
 * the returned task finishes only after DownloadFile completes. No store state is read or changed.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;

public class ContractorPaymentQueries
{
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IDownloaderInterop    _downloaderInterop;
    private readonly IContractorPaymentService    _contractorPaymentService;

    public ContractorPaymentQueries(ISnackbarErrorHandler snackbarErrorHandler, IDownloaderInterop downloaderInterop, IContractorPaymentService contractorPaymentService)
    {
        _snackbarErrorHandler      = snackbarErrorHandler;
        _downloaderInterop         = downloaderInterop;
        _contractorPaymentService            = contractorPaymentService;
    }
    
    // Fetch paper check document
    public async Task<HttpResult<FileData>> PaperCheck(string  contractorPaymentId, bool showSuccess = false)
    {
        // Fetch pdf response
        var response = await _contractorPaymentService.PaperCheck(contractorPaymentId);
        
        // Display Snack Bar
        _snackbarErrorHandler.ShowResult(response, $"Paper Check fetched",  showSuccess);
        
        // Download pdf response
        if (response.Succeeded)
        {
            // The file is handed over under the fixed name "check" with the PDF extension,
            // whatever the payment id.
            await _downloaderInterop.DownloadFile(response.Data, "check", FileExtensionName.PDF);
        }

        return response;
    }
}
