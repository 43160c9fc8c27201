/*
 * Holds create, update and delete route strings for the Phone controller, such as Phone/Update,
 * matching the three IPhoneService calls.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class PhoneEndpoints
    {
        private const string _controller = "Phone";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
    }
}
