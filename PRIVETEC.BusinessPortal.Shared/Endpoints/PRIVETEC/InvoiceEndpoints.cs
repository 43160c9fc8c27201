/*
 * Holds route strings for the Invoice controller, each formed as Invoice/ plus the constant's
 * name.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class InvoiceEndpoints
    {
        private const string _controller = "Invoice";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        /// <summary>
        /// GetAllByCustomer is a separate route from GetAll and gives Invoice/GetAllByCustomer.
        /// </summary>
        public const string GetAllByCustomer = $"{_controller}/{nameof(GetAllByCustomer)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
        public const string GeneratePaymentLink = $"{_controller}/{nameof(GeneratePaymentLink)}";
        public const string SendInvoice = $"{_controller}/{nameof(SendInvoice)}";
        /// <summary>
        /// GetInvoiceAnonymous and PayInvoice follow the same pattern, giving
        /// Invoice/GetInvoiceAnonymous and Invoice/PayInvoice.
        /// </summary>
        public const string GetInvoiceAnonymous = $"{_controller}/{nameof(GetInvoiceAnonymous)}";
        public const string PayInvoice = $"{_controller}/{nameof(PayInvoice)}";
    }
}
