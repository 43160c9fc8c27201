/*
 * Stores a business's answers about its payroll setup and checks them with its own validator.
 * Every answer is nullable, so an unanswered question stays distinct from false or zero.
 */
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.Contracts.Validation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs;

public class CheckQuestionnaireModel : IDbObject, IValidatableObject
{
    [JsonIgnore] public CheckQuestionnaireModelValidator Validator { get; } = new CheckQuestionnaireModelValidator();

    public CheckQuestionnaireModel() { }

    /// <summary>
    /// Sets only BusinessId, so every answer starts out unanswered.
    /// </summary>
    public CheckQuestionnaireModel(Guid? businessId)
    {
        BusinessId = businessId;
    }

    public Guid? PublicId { get; set; }
    public Guid? BusinessId { get; set; }

    public bool? HasPayrollBeenRunThisYear { get; set; }
    public DateTime? NextPayday { get; set; }
    public int? NumberOfCurrentEmployees { get; set; }
    public int? NumberOfCurrentContractors { get; set; }
    public int? NumberOfCurrentWorkplaces { get; set; }
    public bool? HasWorkplacesInMultipleStates { get; set; }
    public bool? AreWorkersOnSamePaySchedule { get; set; }
    public bool? AreBonusesProvided { get; set; }
    public bool? AreCommissionsProvided { get; set; }
    public bool? CompanyHasBenefits { get; set; }
    public bool? CompanyHasStandardDeductions { get; set; }
    public bool? CompanyHasEmployeesWithChildSupport { get; set; }

    /// <summary>
    /// Runs the full validator on each read, so the result reflects the current answers. Read it
    /// once and keep it when checking both IsValid and Errors.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult
    {
        get
        {
            return Validator.Validate(this);
        }
    }
}
