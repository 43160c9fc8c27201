using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Invoices
{
    /// <summary>
    /// Every filter is nullable, so unset filters can be left null. Timestamp pairs bound the
    /// created and paid times.
    /// </summary>
    public class QueryInvoicesRequest
    {
        /// <summary>
        /// BusinessPId this invoice belongs to.
        /// </summary>
        public Guid? BusinessPId { get; set; }

        /// <summary>
        /// CustomerPId this invoice belongs to.
        /// </summary>
        public Guid? CustomerPId { get; set; }

        /// <summary>
        /// TerminalPId this invoice belongs to.
        /// </summary>
        public Guid? TerminalPId { get; set; }

        /// <summary>
        /// Transaction id of the associated converge transaction. Unique by terminal.
        /// </summary>
        public string? TransactionId { get; set; }

        /// <summary>
        /// The status of the invoice.
        /// </summary>
        public InvoiceStatus? Status { get; set; }

        /// <summary>
        /// Created after timestamp.
        /// </summary>
        public DateTimeOffset? CreatedAfter { get; set; }
        
        /// <summary>
        /// Created before timestamp.
        /// </summary>
        public DateTimeOffset? CreatedBefore { get; set; }
        
        /// <summary>
        /// Paid after timestamp.
        /// </summary>
        public DateTimeOffset? PaidAfter { get; set; }
        
        /// <summary>
        /// Paid before timestamp.
        /// </summary>
        public DateTimeOffset? PaidBefore { get; set; }
    }
}
