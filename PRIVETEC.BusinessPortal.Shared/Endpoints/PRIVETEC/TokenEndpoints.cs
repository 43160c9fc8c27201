/*
 * Holds the Token controller routes for authentication and refresh, which give Token/Authenticate
 * and Token/Refresh.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class TokenEndpoints
    {
        private const string _controller = "Token";

        public const string Authenticate = $"{_controller}/{nameof(Authenticate)}";
        public const string Refresh = $"{_controller}/{nameof(Refresh)}";
    }
}
