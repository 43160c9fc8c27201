
/*
 * Filters for listing installment plans by business, merchant, terminal or customer id.
 */
namespace PRIVETEC.Shared.Merchant.Installment;

public class QueryInstallmentPaymentsRequest
{
    public Guid? BusinessPId { get; set; }
    public Guid? MerchantPId { get; set; }
    public Guid? TerminalPId { get; set; }
    public Guid? CustomerPId { get; set; }
}
