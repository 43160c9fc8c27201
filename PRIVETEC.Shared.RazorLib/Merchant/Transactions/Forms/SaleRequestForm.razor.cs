/*
 * Blazor form component that edits a sale request of generic type TSale and lists only the Sale
 * and Preauth transaction types. Whenever parameters are set, it fills in an invoice number if the
 * request lacks one. The submit label adds the amount plus sales tax in currency form once an
 * amount is entered.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public partial class SaleRequestForm<TSale> : ComponentBase
    where TSale : class, ISaleRequest, ISaleDescription, IVariableTransaction
{
#pragma warning disable S1854

    private readonly List<TransactionType?> _transactionTypes = new List<TransactionType?>
    {
        TransactionType.Sale,
        TransactionType.Preauth,
    };

#pragma warning restore S1854

    [Parameter]
    [EditorRequired]
    public TSale Request { get; set; } = default!;

    [Parameter] [EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = default!;

    [Parameter] public Func<Task>? OnCancelAsync { get; set; }

    [Parameter] public bool FromStoredCard { get; set; }

    [Parameter] [EditorRequired] public string ButtonText { get; set; } = string.Empty;
    /// <summary>
    /// Missing tax counts as zero, so ButtonText "Pay" with Amount 10 and SalesTax null gives "Pay
    /// (" plus 10 formatted by ToCurrency plus ")". A null from ToCurrency leaves empty
    /// parentheses.
    /// </summary>
    private string SubmitText =>
        Request.Amount == null
            ? ButtonText
            : ButtonText + " (" + ((Request.Amount + (Request.SalesTax ?? 0)).ToCurrency() ?? string.Empty) + ")";

    /// <summary>
    /// Runs on every parameter update, so a newly passed request with a blank or whitespace-only
    /// invoice number gets one, while an existing number is kept.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (string.IsNullOrWhiteSpace(Request.InvoiceNumber))
        {
            GenerateInvoiceNumber();
        }
    }

    #region Generation

    private void GenerateInvoiceNumber()
    {
        Request.GenerateInvoiceNumber();
    }
    #endregion

    #region Injections

    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = default!;

    [Inject] private ICustomerService CustomerService { get; set; } = default!;

    #endregion
}
