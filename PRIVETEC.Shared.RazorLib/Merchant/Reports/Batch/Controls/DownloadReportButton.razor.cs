/*
 * Renders a table download button whose DownloadAction exports the batches held in
 * BatchesReportState as a CSV file. The records are read from the Fluxor state when the action
 * runs. BatchSummaryReport turns them into CSV text, and the downloader interop saves it under the
 * name "Batches Summary".
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Utilities.Reports.Merchant;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Controls
{
    public class DownloadReportButton : ComponentBase
    {
        [Inject] IDownloaderInterop DownloaderInterop { get; set; } = null!;
        [Inject] IState<BatchesReportState> BatchesReportState { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TableDownloadButton>(0);
            builder.AddComponentParameter(1, "DownloadAction", new Func<Task>(DownloadReport));
            builder.CloseComponent();
        }

        private async Task DownloadReport()
        {
            // Taken from state when the action runs, not when the button renders.
            var records = BatchesReportState.Value.Batches;

            // With no batches loaded the action ends without a download. An empty but non-null
            // collection still goes on to the CSV step.
            if (records is null)
                return;

            var csvContent = BatchSummaryReport.ToCsvString(records);

            await DownloaderInterop.DownloadFile(csvContent, "Batches Summary", FileExtensionName.CSV);
        }
    }
}
