/*
 * Supplies the grid's download button, which turns the chargebacks list in the Fluxor state into
 * CSV text and hands it to the downloader interop as a file.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Reports.ChargebacksSummary;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Controls;

public class DownloadReportButton : ComponentBase
{
    [Inject]
    private IDownloaderInterop DownloaderInterop { get; set; } = null!;

    [Inject]
    private IState<ChargebacksReportState> ChargebacksReportState { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableDownloadButton>(0);
        builder.AddComponentParameter(1, "DownloadAction", (Func<Task>)DownloadReport);
        builder.CloseComponent();
    }

    private async Task DownloadReport()
    {
        // Reads the stored list rather than the grid's visible rows, so the grid's search box does
        // not narrow the export.
        List<BatchTransactionModel>? chargebacks = ChargebacksReportState.Value.Chargebacks;
        // With nothing loaded the click does nothing; an empty list still goes on to the
        // generator.
        if (chargebacks is null) return;

        string csvString = ChargebacksSummaryGenerator.ToCsvString(chargebacks);

        await DownloaderInterop.DownloadFile(csvString, "Chargebacks Summary", FileExtensionName.CSV);
    }
}
