/*
 * Works out how the payroll questionnaire shows each onboarding step and its buttons. It does this
 * by comparing a business's current CheckOnboardingStep with a given step, using the enum's
 * declared order. The button helpers read a nullable selection flag in the same way.
 */
using MudBlazor;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.RazorLib.Utilities.Onboard;

public static class PayrollQuestionnaireUtilities 
{
    /// <summary>
    /// For example, if the business is at the second declared step, the first step gives Completed,
    /// the second gives InProgress and the third gives NotAvailable.
    /// </summary>
    public static StepStatus GetStepStatus(BusinessModel? business, CheckOnboardingStep onboardingStep)
    {
        if (business is null)
            return StepStatus.Incomplete;

        if (business.CheckOnboardingStep < onboardingStep)
            return StepStatus.NotAvailable;

        if (business.CheckOnboardingStep == onboardingStep)
            return StepStatus.InProgress;

        return StepStatus.Completed;
    }

    /// <summary>
    /// When business is null the lifted comparison is false, so the step stays enabled, even though
    /// GetStepStatus reports Incomplete for the same input.
    /// </summary>
    public static bool GetDisabledStatus(BusinessModel? business, CheckOnboardingStep onboardingStep)
    {
        return onboardingStep > business?.CheckOnboardingStep;
    }

    /// <summary>
    /// Null and false are treated alike here, and only true gives Outlined.
    /// </summary>
    public static Variant GetButtonVariant(bool? selector)
    {
        return (selector is true) ? Variant.Outlined : Variant.Text;
    }

    /// <summary>
    /// Only true gives Secondary, and null or false gives Primary.
    /// </summary>
    public static Color GetButtonColor(bool? selector)
    {
        return (selector is true) ? Color.Secondary : Color.Primary;
    }
}
