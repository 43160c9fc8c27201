/*
 * Exports the transactions held in the report store as a downloadable CSV file. The list is read
 * from Fluxor state, turned into CSV text by TransactionsSummaryGenerator and passed to the
 * downloader interop.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Reports.TransactionsSummary;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Controls;

public partial class DownloadReportButton : ComponentBase
{
    [Inject]
    private IState<TransactionsReportState> TransactionsReportState { get; set; }
    
    [Inject]
    private IDownloaderInterop DownloaderInterop { get; set; }

    private async Task DownloadReport()
    {
        List<BatchTransactionModel> transactions = TransactionsReportState.Value.Transactions;

        // A null list means there is nothing to export, so the click does nothing; an empty list
        // is still passed on.
        if (transactions is null) return;

        // The name has no extension because FileExtensionName.CSV is supplied separately.
        const string FileName =  "Transactions Summary";
        string csvString = TransactionsSummaryGenerator.ToCsvString(transactions);

        await DownloaderInterop.DownloadFile(csvString, FileName, FileExtensionName.CSV);
    }
}
