/*
 * Holds route strings for the Customer controller, built from each constant's name; for example,
 * Get gives Customer/Get.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class CustomerEndpoints
    {
        private const string _controller = "Customer";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
        /// <summary>
        /// Customer has five primary-item routes. It adds contact and card to the email, phone and
        /// address routes that ContactEndpoints and BusinessEndpoints also define.
        /// </summary>
        public const string UpdatePrimaryEmail = $"{_controller}/{nameof(UpdatePrimaryEmail)}";
        public const string UpdatePrimaryPhone = $"{_controller}/{nameof(UpdatePrimaryPhone)}";
        public const string UpdatePrimaryAddress = $"{_controller}/{nameof(UpdatePrimaryAddress)}";
        public const string UpdatePrimaryContact = $"{_controller}/{nameof(UpdatePrimaryContact)}";
        public const string UpdatePrimaryCard = $"{_controller}/{nameof(UpdatePrimaryCard)}";
    }
}
