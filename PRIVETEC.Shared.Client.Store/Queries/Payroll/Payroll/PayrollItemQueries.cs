/*
 * Fetches one payroll item's paper check through the payroll item service and reports the result
 * on the snackbar. Only when the call succeeded does it pass the file data to the downloader
 * interop. The response is returned whether or not it succeeded, and no store state is read or
 * changed.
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

public class PayrollItemQueries
{
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IDownloaderInterop    _downloaderInterop;
    private readonly IPayrollItemService    _payrollItemService;

    public PayrollItemQueries(ISnackbarErrorHandler snackbarErrorHandler, IDownloaderInterop downloaderInterop, IPayrollItemService payrollItemService)
    {
        _snackbarErrorHandler      = snackbarErrorHandler;
        _downloaderInterop         = downloaderInterop;
        _payrollItemService            = payrollItemService;
    }
    
    /// <summary>
    /// The download is awaited before returning, so callers awaiting this method resume only after
    /// the interop call has finished.
    /// </summary>
    public async Task<HttpResult<FileData>> PaperCheck(string payrollItemId, bool showSuccess = false)
    {
        // Fetch pdf response
        var response = await _payrollItemService.PaperCheck(payrollItemId);

        // Display Snack Bar
        _snackbarErrorHandler.ShowResult(response, $"Paper Check fetched",  showSuccess);

        // Download pdf response
        if (response.Succeeded)
        {
            // The file name is fixed as "check" with the PDF extension, whatever the item id.
            await _downloaderInterop.DownloadFile(response.Data, "check", FileExtensionName.PDF);
        }

        return response;
    }
}
