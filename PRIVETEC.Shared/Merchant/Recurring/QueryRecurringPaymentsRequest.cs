/*
 * Filter for listing recurring payments by terminal, merchant, business, customer or partner id;
 * any may be null.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Recurring;

public class QueryRecurringPaymentsRequest
{
    public Guid? TerminalPId { get; set; }
    public Guid? MerchantPId { get; set; }
    public Guid? BusinessPId { get; set; }
    public Guid? CustomerPId { get; set; }
    public Guid? PartnerPId { get; set; }
}
