namespace PRIVETEC.Shared.Merchant.Invoices;

/// <summary>
/// Request to create an Invoice Payment Link
/// </summary>
public record InvoicePaymentLinkRequest(Guid? InvoicePId);

/// <summary>
/// Response containing the payment link(s)
/// </summary>
public record InvoicePaymentLinkResponse(string PaymentLink);
