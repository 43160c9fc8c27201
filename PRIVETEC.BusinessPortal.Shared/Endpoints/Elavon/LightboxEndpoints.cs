/*
 * Holds compile-time route strings for the Elavon Lightbox controller.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.Elavon
{
    internal static class LightboxEndpoints
    {
        private const string _controller = "Elavon/Lightbox";

        /// <summary>
        /// The action segments here are literals, so renaming a constant leaves its route
        /// unchanged.
        /// </summary>
        public const string CREATE_SALE_TOKEN = $"{_controller}/CreateSaleToken";
        public const string CREATE_CARD_TOKEN = $"{_controller}/CreateCardToken";
        public const string CREATE_INVOICE_TOKEN = $"{_controller}/CreateInvoiceToken";
    }
}
