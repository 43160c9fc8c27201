using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Invoices
{
    /// <summary>
    /// Status is not nullable, so an omitted value deserializes to the enum default.
    /// </summary>
    public class UpdateInvoiceStatusRequest
    {
        /// <summary>
        /// The external API id for the moment.
        /// </summary>
        public Guid? InvoicePId { get; set; }

        /// <summary>
        /// The invoice status to set.
        /// </summary>
        public InvoiceStatus Status { get; set; }
    }
}
