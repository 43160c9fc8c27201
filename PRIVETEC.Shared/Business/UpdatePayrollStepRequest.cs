using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Business;

/// <summary>
/// Update the payroll onboarding step at "/api/Business/step" endpoint.
/// </summary>
public class UpdatePayrollStepRequest
{
    /// <summary>
    /// Both values are set together because the endpoint needs the business and the step it moves
    /// to.
    /// </summary>
    public UpdatePayrollStepRequest(Guid? businessPId, CheckOnboardingStep step)
    {
        BusinessPId = businessPId;
        Step = step;
    }

    /// <summary>
    /// Business public Id.
    /// </summary>
    public Guid? BusinessPId { get; set; }

    /// <summary>
    /// New payroll onboarding step.
    /// </summary>
    public CheckOnboardingStep Step { get; set; }
}
