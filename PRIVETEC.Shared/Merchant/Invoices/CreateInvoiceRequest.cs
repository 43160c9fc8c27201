/*
 * Carries the optional terminal and customer identifiers for a new invoice; either may be null.
 */
using PRIVETEC.Shared.Merchant.Cardholder;

namespace PRIVETEC.Shared.Merchant.Invoices;

public record CreateInvoiceRequest(Guid? TerminalPId, Guid? CustomerPId);
