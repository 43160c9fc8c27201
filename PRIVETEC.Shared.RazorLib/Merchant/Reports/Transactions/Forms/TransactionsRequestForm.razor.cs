/*
 * Form component that edits a TransactionsRequest supplied by its parent, with the submit callback
 * and button text also supplied by the parent. SearchRange converts between the request's date
 * fields and a DateRange for the picker. Picker edits change the request instance directly, so the
 * parent sees them without a separate callback.
 */
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Batch;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Forms;

public partial class TransactionsRequestForm : ComponentBase
{
    [Parameter, EditorRequired]
    public TransactionsRequest TransactionsRequest { get; set; }

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; }

    [Parameter, EditorRequired]
    public string ButtonText { get; set; }

    [Parameter]
    public bool ShowBusinesses { get; set; }

    /// <summary>
    /// Stays null when the request has no lower bound, which leaves that side of the range open.
    /// </summary>
    private DateTime? DateAfter => TransactionsRequest.TransactionDateAfter?.ToDateTimeZeroed();

    private DateTime? DateBefore => TransactionsRequest.TransactionDateBefore?.ToDateTimeZeroed();

    private DateRange SearchRange
    {
        // A new DateRange is built on every read, so it always matches the request's current
        // dates.
        get => new(DateAfter, DateBefore);

        // Each end is converted back with ToDateOnly, and a cleared end sets that request date to
        // null.
        set
        {
            TransactionsRequest.TransactionDateAfter = value.Start?.ToDateOnly();
            TransactionsRequest.TransactionDateBefore = value.End?.ToDateOnly();
        }
    }
}
