/*
 * Identifies a transaction to void by terminal and transaction ID. Both values are nullable, and
 * no validator is attached.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Transactions;

public class CreditCardVoidRequest
{
    public Guid? TerminalPId { get; set; }
    public string? TransactionId { get; set; }
}
