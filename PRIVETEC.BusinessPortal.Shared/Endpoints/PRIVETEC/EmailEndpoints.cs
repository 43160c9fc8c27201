/*
 * Holds create, update and delete route strings for the Email controller, such as Email/Delete,
 * matching the three IEmailService calls.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class EmailEndpoints
    {
        private const string _controller = "Email";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
    }
}
