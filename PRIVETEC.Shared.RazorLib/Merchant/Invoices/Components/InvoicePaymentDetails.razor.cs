/*
 * Renders a read-only payment summary for one transaction: a MudPaper holding a MudGrid with
 * transaction details on the left and cardholder details on the right. The layout is built from
 * small static helpers that return or write RenderFragments. Section puts a title and divider
 * above a Grid, Grid wraps items in a MudGrid, Field pairs a bold label with a value, and
 * RenderItem places content in a MudItem with column widths. Each helper wraps its output in a
 * region keyed by the caller's sequence number, so inner sequence numbers can restart at zero
 * without clashing.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Transactions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public class InvoicePaymentDetails : ComponentBase
{
    /// <summary>
    /// Must be set before rendering, because every render method reads its members without a null
    /// check.
    /// </summary>
    [Parameter, EditorRequired]
    public ConvergeTransaction Transaction { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderFragment sections = grid =>
        {
            // At medium width and up, md 8 and md 4 split the 12-column row two-thirds to
            // one-third. Below that, xs 12 stacks the sections.
            RenderItem(grid, 0, 8, null, Section("Transaction Information", RenderTransactionInformation));
            RenderItem(grid, 1, 4, null, Section("Cardholder Information", RenderCardholderInformation));
        };

        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-6");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", Grid(sections));
        builder.CloseComponent();
    }

    private void RenderTransactionInformation(RenderTreeBuilder builder)
    {
        RenderFragment summary = items =>
        {
            RenderItem(items, 0, 12, 7, Field("Transaction Id", Transaction.TransactionId));
            // A null TransactionTimeUtc passes null to Field. Otherwise the UTC value is converted
            // to the local time zone of the process doing the rendering.
            RenderItem(items, 1, 12, 5, Field("Transaction Time",
                Transaction.TransactionTimeUtc?.ToLocalTime().ToString("dddd, MMM dd, yyyy h:mm:ss tt")));
            RenderItem(items, 2, null, 4, Field("Total", DecimalExtensions.ToCurrency(Transaction.TotalAmount)));
            RenderItem(items, 3, null, 4, Field("Amount", DecimalExtensions.ToCurrency(Transaction.Amount)));
            RenderItem(items, 4, null, 4, Field("Tax", DecimalExtensions.ToCurrency(Transaction.SalesTax)));
        };

        RenderFragment card = items =>
        {
            RenderItem(items, 0, 6, 4, Field("Card Number", Transaction.MaskedCardNumber));
            RenderItem(items, 1, 6, 4, Field("Expiration", Transaction.CardExpiration?.ToString("MM/yy")));
            RenderItem(items, 2, 6, 4, Field("Brand", EnumExtensions.Description(Transaction.CardBrand)));
            RenderItem(items, 3, 6, 4, Field("Type", EnumExtensions.Description(Transaction.TransactionType)));
            RenderItem(items, 4, 6, 4, Field("Status", EnumExtensions.Description(Transaction.TransactionStatus)));
            RenderItem(items, 5, 6, 4, Field("Result", Transaction.ResultMessage));
        };

        // The summary and card fields are nested grids that sit side by side at medium width, each
        // taking half of the section.
        RenderItem(builder, 0, 6, null, Grid(summary));
        RenderItem(builder, 1, 6, null, Grid(card));
    }

    private void RenderCardholderInformation(RenderTreeBuilder builder)
    {
        RenderItem(builder, 0, 6, 4, Field("Name", Transaction.FullName));
        RenderItem(builder, 1, 6, 4, Field("Email", Transaction.Email));
        // With md 12 and sm 4, the address takes a third of the row on small screens but the full
        // row from medium width up, where Name and Email use md 6 each.
        RenderItem(builder, 2, 12, 4, address =>
        {
            RenderLabel(address, 0, "Address");
            // Only Street1 is tested, but AddressLine1 and AddressLine2 are what get shown. When
            // Street1 is blank, only the "Address" label renders.
            if (!string.IsNullOrWhiteSpace(Transaction.Street1))
            {
                RenderValue(address, 1, Transaction.AddressLine1);
                RenderValue(address, 2, Transaction.AddressLine2);
            }
        });
    }

    private static RenderFragment Section(string title, RenderFragment items) => builder =>
    {
        RenderLabel(builder, 0, title);
        builder.OpenComponent<MudDivider>(1);
        builder.AddComponentParameter(2, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        // The region gives Grid's sequence numbers their own scope, so they cannot collide with
        // the label's 0 or the divider's 1 and 2.
        builder.OpenRegion(3);
        Grid(items)(builder);
        builder.CloseRegion();
    };

    private static RenderFragment Grid(RenderFragment items) => builder =>
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "ChildContent", items);
        builder.CloseComponent();
    };

    private static RenderFragment Field(string label, object value) => builder =>
    {
        RenderLabel(builder, 0, label);
        RenderValue(builder, 1, value);
    };

    /// <summary>
    /// A null md or sm omits that parameter so MudItem uses its default. xs is always 12, so every
    /// item is full width on the smallest screens.
    /// </summary>
    private static void RenderItem(RenderTreeBuilder builder, int sequence, int? md, int? sm, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        if (md.HasValue)
        {
            builder.AddComponentParameter(1, "md", md.Value);
        }
        if (sm.HasValue)
        {
            builder.AddComponentParameter(2, "sm", sm.Value);
        }
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddComponentParameter(4, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text)
    {
        RenderText(builder, sequence, Typo.subtitle1, "fw-bold", text);
    }

    private static void RenderValue(RenderTreeBuilder builder, int sequence, object value)
    {
        RenderText(builder, sequence, Typo.body2, null, value);
    }

    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, object value)
    {
        // The closure captures value, so the text is written whenever MudText renders its child
        // content.
        RenderFragment content = text => text.AddContent(0, value);

        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        // Labels pass "fw-bold" here, while values pass null and get no Class parameter at all.
        if (cssClass != null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        builder.AddComponentParameter(2, "Typo", typo);
        builder.AddComponentParameter(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
