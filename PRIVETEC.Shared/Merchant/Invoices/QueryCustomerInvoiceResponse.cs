/*
 * Returns an invoice together with the merchant's name, email and phone.
 */
namespace PRIVETEC.Shared.Merchant.Invoices
{
    public record QueryCustomerInvoiceResponse(string MerchantName, string MerchantEmail, string MerchantPhone, Invoice Invoice);
}
