using System;

namespace PRIVETEC.Shared.Merchant.Transactions;

/// <summary>
/// SendEmailReceiptRequest
/// Represents the request object for sending an email receipt for a transaction.
/// </summary>
public class SendEmailReceiptRequest
{
    /// <summary>
    /// A unique identifier representing the public ID of the associated terminal.
    /// </summary>
    /// <remarks>
    /// This property is used to specify the terminal for which the email receipt
    /// request is being made. It may be null if the terminal ID is not applicable or not provided.
    /// </remarks>
    public Guid? TerminalPId { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier of the transaction.
    /// Used to specify the transaction ID for the email receipt request.
    /// </summary>
    public string? TransactionId { get; set; }

    /// <summary>
    /// Gets or sets the email address of the customer to whom the receipt will be sent.
    /// This property specifies the recipient's email address for email receipt requests.
    /// </summary>
    public string? CustomerEmail { get; set; }
}
