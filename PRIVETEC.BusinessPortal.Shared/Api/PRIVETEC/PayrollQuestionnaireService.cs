/*
 * Creates, reads and updates the check questionnaire through the inherited ApiService helpers.
 * Writes post the full CheckQuestionnaireModel and return the server's copy of it.
 */
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class PayrollQuestionnaireService : ApiService, IPayrollQuestionnaireService
{
    public PayrollQuestionnaireService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<CheckQuestionnaireModel>> Create(
        CheckQuestionnaireModel questionnaire
    ) =>
        await PostAsync<CheckQuestionnaireModel, CheckQuestionnaireModel>(
            "CheckQuestionnaire/Create",
            questionnaire
        );

    /// <summary>
    /// The request carries no query string, so the route alone decides which questionnaire comes
    /// back.
    /// </summary>
    public async Task<HttpResult<CheckQuestionnaireModel>> Get(Guid? businessPId) =>
        await GetAsync<CheckQuestionnaireModel>(
            "CheckQuestionnaire/Get"
        );

    public async Task<HttpResult<CheckQuestionnaireModel>> Update(
        CheckQuestionnaireModel questionnaire
    ) =>
        await PostAsync<CheckQuestionnaireModel, CheckQuestionnaireModel>(
            "CheckQuestionnaire/Update",
            questionnaire
        );
}
