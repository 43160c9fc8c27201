/*
 * Renders a read-only detail view of one batch transaction as a MudBlazor layout built in C#
 * rather than Razor markup. BuildRenderTree wraps everything in a div and writes sections of
 * labelled fields, each made of a heading, a divider and a grid. Static helpers build these parts
 * from a starting sequence number and use up to three numbers after it. Chargeback fields appear
 * only when the transaction is flagged as a chargeback.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Components;

public class TransactionDetails : ComponentBase
{
    /// <summary>
    /// Rendering before this is set throws on the first member access, since the null! initializer
    /// only silences nullability warnings.
    /// </summary>
    [Parameter, EditorRequired]
    public BatchTransactionModel Transaction { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        // Call sites step sequences by 10 so each helper's sequence+1 to +3 never overlaps the
        // next call, keeping frame numbers fixed for Blazor's diffing.
        AddGrid(builder, 10, grid =>
        {
            // A null sm leaves only xs=12, so this field spans the full row at every width.
            AddField(grid, "Reference No.", Transaction.ReferenceNumber, null);
            // A missing date becomes null through ?. and renders as empty text.
            AddField(grid, "Transaction Date", Transaction.TransactionDate?.ToString("dddd, MMM dd, yyyy"), 6);
            AddField(grid, "Terminal Id", Transaction.TerminalId, 6);
        });

        AddHeading(builder, 20, "Transaction Amounts");
        AddDivider(builder, 30);
        AddGrid(builder, 40, grid =>
        {
            // "C" follows the current culture, e.g. 12.5 shows as $12.50 under en-US.
            AddField(grid, "Amount", Transaction.Amount?.ToString("C"), 4);
            AddField(grid, "Surcharge", Transaction.SurchargeAmount?.ToString("C"), 4);
            AddField(grid, "Convenience", Transaction.ConvenienceAmount?.ToString("C"), 4);
        });

        AddHeading(builder, 50, "Card Details");
        AddDivider(builder, 60);
        AddGrid(builder, 70, grid =>
        {
            AddField(grid, "Card No.", Transaction.CardNumber, 4);
            AddField(grid, "Card Brand", Transaction.CardPlan, 4);
            AddField(grid, "Card Type", Transaction.CardType, 4);
            AddField(grid, "Charge Description", Transaction.ChargeTypeDescription, 4);
            AddField(grid, "Charge Type", Transaction.ChargeType, 4);
            AddField(grid, "Check No.", Transaction.CheckNumber, 4);
        });

        // Sequences 80 to 103 are written only on this branch.
        if (Transaction.IsChargeback)
        {
            AddHeading(builder, 80, "Chargeback Details");
            AddDivider(builder, 90);
            AddGrid(builder, 100, grid =>
            {
                AddField(grid, "Chargeback Ref.", Transaction.ChargebackControlNumber, 6);
                AddField(grid, "Reason Code", Transaction.ChargebackReasonCode, 6);
                AddField(grid, "Description", Transaction.ChargebackReasonDescription, 6);
            });
        }

        builder.CloseElement();
    }

    private static void AddHeading(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
        builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle1);
        // The nested fragment has its own sequence space, which is why it starts again at 0.
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    }

    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MudDivider>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "mt-2 mb-4");
        builder.CloseComponent();
    }

    private static void AddGrid(RenderTreeBuilder builder, int sequence, RenderFragment items)
    {
        builder.OpenComponent<MudGrid>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "mb-12");
        builder.AddAttribute(sequence + 2, "ChildContent", items);
        builder.CloseComponent();
    }

    /// <summary>
    /// sm is a column count out of 12 for small screens and up, and the sm parameter is skipped
    /// when it is null.
    /// </summary>
    private static void AddField(RenderTreeBuilder builder, string label, object? value, int? sm)
    {
        builder.OpenComponent<MudItem>(0);
        if (sm.HasValue)
        {
            builder.AddComponentParameter(1, "sm", sm.Value);
        }
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            // The label uses sequences 0 to 3, so the value's MudText starts at 4.
            AddHeading(item, 0, label);
            item.OpenComponent<MudText>(4);
            item.AddComponentParameter(5, "Typo", Typo.body1);
            item.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(0, value)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
