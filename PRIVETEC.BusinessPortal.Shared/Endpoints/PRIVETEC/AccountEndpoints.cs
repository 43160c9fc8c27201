/*
 * Holds compile-time route strings for the Account controller. Each route is formed as Account/
 * followed by the constant's own name; for example, Register gives Account/Register.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class AccountEndpoints
    {
        private const string _controller = "Account";

        /// <summary>
        /// nameof ties each action segment to the constant's name, so renaming a constant silently
        /// changes the route the server must expose.
        /// </summary>
        public const string Register = $"{_controller}/{nameof(Register)}";
        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get =  $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
        public const string SendConfirmEmailLink = $"{_controller}/{nameof(SendConfirmEmailLink)}";
        public const string ConfirmEmail = $"{_controller}/{nameof(ConfirmEmail)}";
        /// <summary>
        /// The route segment here is SendResetPasswordLink, which is worded differently from the
        /// SendPasswordResetLink method on IAccountService.
        /// </summary>
        public const string SendResetPasswordLink = $"{_controller}/{nameof(SendResetPasswordLink)}";
        public const string ResetPassword = $"{_controller}/{nameof(ResetPassword)}";
        public const string UpdatePassword = $"{_controller}/{nameof(UpdatePassword)}";
        public const string UpdateEmail = $"{_controller}/{nameof(UpdateEmail)}";
        public const string SendUpdateEmailConfirmation = $"{_controller}/{nameof(SendUpdateEmailConfirmation)}";
    }
}
