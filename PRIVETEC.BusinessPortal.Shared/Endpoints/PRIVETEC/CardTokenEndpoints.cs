/*
 * Holds card token routes. Most of them target the CardToken controller, but Update points at a
 * separate Elavon controller.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class CardTokenEndpoints
    {
        private const string _controller = "CardToken";
        private const string _elavonController = "Elavon/CardManager";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string GetAll = $"{_controller}/{nameof(GetAll)}";
        /// <summary>
        /// Update resolves to Elavon/CardManager/UpdateToken, so its path does not follow the
        /// constant's name.
        /// </summary>
        public const string Update = $"{_elavonController}/UpdateToken";
        public const string Delete = $"{_controller}/{nameof(Delete)}";
    }
}
