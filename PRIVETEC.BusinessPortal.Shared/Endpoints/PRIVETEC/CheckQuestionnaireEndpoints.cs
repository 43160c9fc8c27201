/*
 * Holds create, get and update route strings for the CheckQuestionnaire controller, built at
 * compile time; for example, CheckQuestionnaire/Create.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC
{
    internal static class CheckQuestionnaireEndpoints
    {
        private const string _controller = "CheckQuestionnaire";

        public const string Create = $"{_controller}/{nameof(Create)}";
        public const string Get = $"{_controller}/{nameof(Get)}";
        public const string Update = $"{_controller}/{nameof(Update)}";
    }
}
