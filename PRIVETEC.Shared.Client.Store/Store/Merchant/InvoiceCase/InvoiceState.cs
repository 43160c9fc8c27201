/*
 * Fluxor feature state for invoices, holding a query request, an invoice list and a selected
 * invoice. It starts with a new request, a null list and a null selection. Copy makes a shallow
 * copy that the reducers return after changing fields.
 */
using Fluxor;
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;

public class InvoiceState : Feature<InvoiceState>
{
    public QueryInvoicesRequest QueryInvoicesRequest { get; set; } = new QueryInvoicesRequest();
    public List<Invoice> Invoices { get; set; }
    public Invoice SelectedInvoice { get; set; }

    public override string GetName() => "Invoices State";

    protected override InvoiceState GetInitialState()
    {
        return new InvoiceState();
    }

    public InvoiceState ResetState()
    {
        return GetInitialState();
    }

    public InvoiceState Copy()
    {
        // Only the outer object is new; the request, the list and the selected invoice are shared.
        return new InvoiceState
        {
            QueryInvoicesRequest = this.QueryInvoicesRequest,
            SelectedInvoice = this.SelectedInvoice,
            Invoices = this.Invoices
        };
    }
}
