
/*
 * Carries the terminal, original transaction ID and a nullable refund amount for a card return.
 */
namespace PRIVETEC.Shared.Merchant.Transactions;

public class CreditCardReturnRequest
{
    public Guid? TerminalPId { get; set; }
    public string? TransactionId { get; set; }
    public decimal? RefundAmount { get; set; }
}
