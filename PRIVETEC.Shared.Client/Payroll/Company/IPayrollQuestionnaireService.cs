/*
 * Declares asynchronous create, get and update of a CheckQuestionnaireModel, with Get keyed by a
 * nullable business Guid rather than a questionnaire id.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Company;

public interface IPayrollQuestionnaireService
{
    Task<HttpResult<CheckQuestionnaireModel>> Create( CheckQuestionnaireModel questionnaire );
    Task<HttpResult<CheckQuestionnaireModel>> Get( Guid? businessPId );
    Task<HttpResult<CheckQuestionnaireModel>> Update( CheckQuestionnaireModel questionnaire );
}
