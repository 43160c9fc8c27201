/*
 * Pairs an invoice identifier with a Lightbox token request, which starts out as a new non-null
 * instance.
 */
using PRIVETEC.Shared.Merchant.Lightbox;

namespace PRIVETEC.Shared.Merchant.Invoices;

public class InvoicePaymentTokenRequest
{
    public Guid? InvoicePId {  get; set; }
    public LightboxTokenRequest LightboxTokenRequest { get; set; } = new LightboxTokenRequest();
}
