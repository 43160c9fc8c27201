/*
 * Holds compile-time route strings for the Business controller, built from the controller name and
 * each constant's nameof.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class BusinessEndpoints
    {
        private const string _controller = "Business";

        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
        public const string UpdateRequest = $"{_controller}/{nameof(UpdateRequest)}";
        /// <summary>
        /// UpdatePayrollStep resolves to Business/UpdatePayrollStep. As with every constant here,
        /// the member name is the action segment, so a rename changes the route.
        /// </summary>
        public const string UpdatePayrollStep = $"{_controller}/{nameof(UpdatePayrollStep)}";
        public const string UpdatePrimaryEmail = $"{_controller}/{nameof(UpdatePrimaryEmail)}";
        public const string UpdatePrimaryPhone = $"{_controller}/{nameof(UpdatePrimaryPhone)}";
        public const string UpdatePrimaryAddress = $"{_controller}/{nameof(UpdatePrimaryAddress)}";
    }
}
