/*
 * Records for paying an invoice with a token, optionally saving the card token, and for returning
 * the payment status or a token.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Invoices;

public record InvoicePaymentRequest(Guid? InvoicePId, string Token, bool SaveCardToken, CardType? CardType = null);
public record InvoicePaymentResponse(TransactionResponseStatus Status);

public record InvoicePaymentTokenResponse(string Token);
