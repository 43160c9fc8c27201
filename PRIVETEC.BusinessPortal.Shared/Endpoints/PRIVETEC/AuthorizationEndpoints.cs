/*
 * Holds compile-time route strings for the Authorization controller, each built as Authorization/
 * plus the constant's name; for example, AddRoles gives Authorization/AddRoles. Renaming a
 * constant changes its route.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class AuthorizationEndpoints
    {
        private const string _controller = "Authorization";

        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        public const string AddRoles = $"{_controller}/{nameof(AddRoles)}";
        public const string RemoveRoles = $"{_controller}/{nameof(RemoveRoles)}";
        public const string UpdateRoles = $"{_controller}/{nameof(UpdateRoles)}";
    }
}
