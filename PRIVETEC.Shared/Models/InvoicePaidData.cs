/*
 * Records that an invoice was paid by a transaction, stamping the time in UTC when constructed.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Models;

public class InvoicePaidData
{
    public InvoicePaidData(Guid? invoicePId, string transactionId)
    {
        InvoicePId = invoicePId;
        TransactionId = transactionId;
        TransactionTime = DateTime.UtcNow;
    }

    [Required]
    public Guid? InvoicePId { get; set; }
    
    [Required]
    public string TransactionId { get; set; }
    
    [Required]
    public DateTime? TransactionTime { get; set; }
}
