/*
 * Shows one batch's details as two elevated MudBlazor cards, "Funding Info" and "Batch Info",
 * built in code through RenderTreeBuilder rather than Razor markup. BuildRenderTree hands each
 * card's field list to RenderSection as a fragment, and RenderSection places it inside a MudGrid
 * under the card's title and divider. Each field is a RenderField call that pairs a label with a
 * fragment producing its value. All values are read from the Batch parameter when the fragments
 * run.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Components;

public class BatchDetails : ComponentBase
{
    /// <summary>
    /// Full weekday name, abbreviated month, two-digit day and four-digit year; used for both
    /// payment and settlement dates.
    /// </summary>
    private const string DateFormat = "dddd, MMM dd, yyyy";

    /// <summary>
    /// Dereferenced unguarded while rendering, so a parent must always supply a batch.
    /// </summary>
    [Parameter, EditorRequired] public BatchModel Batch { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each region starts a fresh sequence-number scope, so the nested helpers can reuse the
        // same small numbers without colliding between sections or fields.
        builder.OpenRegion(0);
        RenderSection(builder, "Funding Info", grid =>
        {
            grid.OpenRegion(0);
            RenderField(grid, "Funding Reference", value => value.AddContent(0, Batch.PaymentReference));
            grid.CloseRegion();

            grid.OpenRegion(1);
            // A null amount makes the null-conditional yield null, leaving the value text empty.
            // Otherwise "C" formats it as currency in the current culture.
            RenderField(grid, "Funding Amount", value => value.AddContent(0, Batch.FundingAmount?.ToString("C")));
            grid.CloseRegion();

            grid.OpenRegion(2);
            RenderField(grid, "Payment Date", value => value.AddContent(0, Batch.PaymentDate?.ToString(DateFormat)));
            grid.CloseRegion();
        });
        builder.CloseRegion();

        builder.OpenRegion(1);
        RenderSection(builder, "Batch Info", grid =>
        {
            grid.OpenRegion(0);
            RenderField(grid, "Batch Reference", value => value.AddContent(0, Batch.BatchReference));
            grid.CloseRegion();

            grid.OpenRegion(1);
            RenderField(grid, "Customer Batch Ref", value => value.AddContent(0, Batch.CustomerBatchReference));
            grid.CloseRegion();

            grid.OpenRegion(2);
            RenderField(grid, "Merchant Name", value => value.AddContent(0, Batch.CustomerName));
            grid.CloseRegion();

            grid.OpenRegion(3);
            RenderField(grid, "Merchant Id", value => value.AddContent(0, Batch.MID));
            grid.CloseRegion();

            grid.OpenRegion(4);
            RenderField(grid, "Settlement Date", value => value.AddContent(0, Batch.SettlementDate?.ToString(DateFormat)));
            grid.CloseRegion();

            grid.OpenRegion(5);
            RenderField(grid, "Batch Amount", value => value.AddContent(0, Batch.BatchAmount?.ToString("C")));
            grid.CloseRegion();

            grid.OpenRegion(6);
            RenderField(grid, "Batch Type", value => value.AddContent(0, Batch.BatchType.Description()));
            grid.CloseRegion();

            grid.OpenRegion(7);
            // The separator is always written, so a missing store number or chain still shows the
            // dash.
            RenderField(grid, "Store No. - Chain", value =>
            {
                value.AddContent(0, Batch.StoreNumber);
                value.AddContent(1, " - ");
                value.AddContent(2, Batch.Chain);
            });
            grid.CloseRegion();
        });
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps a titled card around a grid. The caller's fields fragment becomes the grid's child
    /// content, so each RenderField it makes becomes a grid item.
    /// </summary>
    private static void RenderSection(RenderTreeBuilder builder, string title, RenderFragment fields)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "mb-8 pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudText>(0);
            paper.AddComponentParameter(1, "Typo", Typo.h6);
            paper.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
            paper.CloseComponent();

            paper.OpenComponent<MudDivider>(3);
            paper.AddComponentParameter(4, "Class", "mt-2 mb-4");
            paper.CloseComponent();

            paper.OpenComponent<MudGrid>(5);
            // Passed through without wrapping, so the fields fragment builds directly inside the
            // grid.
            paper.AddAttribute(6, "ChildContent", fields);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one grid cell holding a small label line above the value fragment's body text.
    /// </summary>
    private static void RenderField(RenderTreeBuilder builder, string label, RenderFragment value)
    {
        builder.OpenComponent<MudItem>(0);
        // On MudGrid's twelve-column layout, this sizing puts four fields per row on large
        // screens, three on medium, two on small and one on extra-small.
        builder.AddComponentParameter(1, "lg", 3);
        builder.AddComponentParameter(2, "md", 4);
        builder.AddComponentParameter(3, "sm", 6);
        builder.AddComponentParameter(4, "xs", 12);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", Typo.subtitle2);
            item.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
            item.CloseComponent();

            item.OpenComponent<MudText>(3);
            item.AddComponentParameter(4, "Typo", Typo.body1);
            // The caller's fragment supplies the whole body, so one field can combine several
            // pieces of content, as the store and chain field does.
            item.AddAttribute(5, "ChildContent", value);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
