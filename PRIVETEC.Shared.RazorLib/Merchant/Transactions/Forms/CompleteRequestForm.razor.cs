/*
 * Form component that edits a preauthorization completion request against an existing transaction;
 * nullable wrapper properties let empty inputs bind as null and be stored back as zero.
 */
using PRIVETEC.Shared.Merchant.Preauth;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public partial class CompleteRequestForm : ComponentBase
{
    [Parameter, EditorRequired]
    public ITransaction Transaction { get; set; } = null!;

    [Parameter, EditorRequired]
    public PreauthCompleteRequest Request { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter]
    public Action OnCancel { get; set; } = null!;

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    private string SubmitText => $"{ButtonText} ({Request.Amount.ToCurrency()})";

    private decimal? CompleteAmount
    {
        // A zero amount shows as null, so the input looks empty; clearing the input writes 0 back.
        get => Request.Amount == 0 ? null : Request.Amount;
        set => Request.Amount = value ?? 0;
    }

    private decimal? TotalAmount
    {
        get => Transaction.TotalAmount;
        set => Transaction.TotalAmount = value ?? 0;
    }

    private decimal? Amount
    {
        get => Transaction.Amount;
        // Writes are ignored, so edits leave Transaction.Amount unchanged.
        set {}
    }

    private decimal? SalesTax
    {
        get => Transaction.SalesTax;
        set => Transaction.SalesTax = value ?? 0;
    }
}
