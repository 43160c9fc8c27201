/*
 * Renders a filter button and a batches-request drawer side by side. When the button's OpenFilter
 * callback fires, the drawer opens with the BatchesRequest currently held in the Fluxor
 * BatchesReportState.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Controls
{
    public class AdvancedFilterButton : ComponentBase
    {
        [Inject] private IState<BatchesReportState> BatchesReportState { get; set; } = null!;

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the drawer
        /// has rendered once.
        /// </summary>
        private EditBatchesRequestDrawer _editBatchesRequestDrawer;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TableFilterButton>(0);
            builder.AddComponentParameter(1, "OpenFilter", new Action(OpenDrawer));
            builder.AddComponentParameter(2, "ButtonText", "Advanced Filter");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenComponent<EditBatchesRequestDrawer>(4);
            // Keeps the rendered drawer instance so OpenDrawer can call it directly instead of
            // going through parameters.
            builder.AddComponentReferenceCapture(5, component => _editBatchesRequestDrawer = (EditBatchesRequestDrawer)component);
            builder.CloseComponent();
        }

        private void OpenDrawer()
        {
            // Reads the state when the callback fires, so the drawer gets the request the store
            // holds at that moment rather than at the last render.
            _editBatchesRequestDrawer.OpenDrawer(BatchesReportState.Value.BatchesRequest);
        }
    }
}
