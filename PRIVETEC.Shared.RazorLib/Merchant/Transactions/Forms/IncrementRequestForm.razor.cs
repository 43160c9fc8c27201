/*
 * Edits a preauth increment request supplied by the parent, which also passes the submit callback,
 * an optional cancel action and the button label.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public partial class IncrementRequestForm : ComponentBase
{
    // Parameters - provided by parent

    [Parameter, EditorRequired]
    public ITransaction Transaction { get; set; } = null!;

    [Parameter, EditorRequired]
    public PreauthIncrementRequest Request { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter]
    public Action? OnCancel { get; set; }

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    private string SubmitText
    {
        // Recomputed on each read, so the label follows the current Request.Amount.
        get => $"{ButtonText} ({Request.Amount.ToCurrency()})";
    }

    /// <summary>
    /// Zero is shown as an empty input, and clearing the input writes 0 back to Request.Amount.
    /// </summary>
    private decimal? Amount
    {
        get => Request.Amount == decimal.Zero ? null : Request.Amount;
        set => Request.Amount = value.GetValueOrDefault();
    }
}
