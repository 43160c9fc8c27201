/*
 * Builds Elavon credit card route strings at compile time by joining the controller path with each
 * constant's own name.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.Elavon
{
    internal static class CreditCardEndpoints
    {
        private const string _controller = "Elavon/CreditCard";

        /// <summary>
        /// Because nameof supplies the action segment, renaming a constant also changes its route;
        /// for example, CCSale becomes Elavon/CreditCard/CCSale.
        /// </summary>
        public const string CCSale = $"{_controller}/{nameof(CCSale)}";
        public const string CCReturn = $"{_controller}/{nameof(CCReturn)}";
        public const string CCVoid = $"{_controller}/{nameof(CCVoid)}";
        public const string AddRecurring = $"{_controller}/{nameof(AddRecurring)}";
    }
}
