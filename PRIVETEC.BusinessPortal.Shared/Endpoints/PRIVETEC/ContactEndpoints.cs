/*
 * Holds route strings for the Contact controller, each formed as Contact/ plus the constant's
 * name.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class ContactEndpoints
    {
        private const string _controller = "Contact";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
        /// <summary>
        /// The three primary-item routes share their names with the UpdatePrimary methods on
        /// IContactService; for example, UpdatePrimaryEmail gives Contact/UpdatePrimaryEmail.
        /// </summary>
        public const string UpdatePrimaryEmail = $"{_controller}/{nameof(UpdatePrimaryEmail)}";
        public const string UpdatePrimaryPhone = $"{_controller}/{nameof(UpdatePrimaryPhone)}";
        public const string UpdatePrimaryAddress = $"{_controller}/{nameof(UpdatePrimaryAddress)}";
    }
}
