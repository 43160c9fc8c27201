/*
 * Lays out six analytics charts in a MudGrid, and AddChartItem wraps each chart in a MudItem.
 * Every item spans all 12 columns at the xs breakpoint. From md upward, the transactions chart
 * keeps full width. The batches and chargebacks charts share a row at 6 columns each, and the last
 * three charts take 4 columns each to fill one row.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Merchant.Analytics.Charts;
#pragma warning disable 1591

namespace PRIVETEC.Shared.RazorLib.Merchant.Analytics
{
    public class MerchantAnalyticsDisplay : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                AddChartItem<TransactionsChart>(grid, 2, null);
                grid.AddMarkupContent(3, "\n    ");
                AddChartItem<BatchesChart>(grid, 4, 6);
                grid.AddMarkupContent(5, "\n    ");
                AddChartItem<ChargebacksChart>(grid, 6, 6);
                grid.AddMarkupContent(7, "\n    ");
                AddChartItem<CardBrandBreakdownChart>(grid, 8, 4);
                grid.AddMarkupContent(9, "\n    ");
                AddChartItem<WeeklySalesBreakdownChart>(grid, 10, 4);
                grid.AddMarkupContent(11, "\n    ");
                AddChartItem<ChargebackResolutionBreakdownChart>(grid, 12, 4);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens a region at the caller's sequence number, so the fixed sequence numbers 0 to 3
        /// inside stay distinct for each chart. A null md leaves the md parameter unset, so that
        /// item stays at full width.
        /// </summary>
        private static void AddChartItem<TChart>(RenderTreeBuilder builder, int sequence, int? md) where TChart : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            if (md.HasValue)
                builder.AddComponentParameter(1, "md", md.Value);
            builder.AddComponentParameter(2, "xs", 12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TChart>(0);
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
#pragma warning restore 1591
