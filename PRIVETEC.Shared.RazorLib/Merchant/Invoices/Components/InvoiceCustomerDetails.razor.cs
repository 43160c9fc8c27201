/*
 * Gives this Blazor component one input, a Customer that its parent must set, since EditorRequired
 * makes tooling warn when it is left out.
 */
using PRIVETEC.Shared.Merchant.Customers;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public partial class InvoiceCustomerDetails
{
    [Parameter,EditorRequired]
    public Customer Customer { get; set; }
}
