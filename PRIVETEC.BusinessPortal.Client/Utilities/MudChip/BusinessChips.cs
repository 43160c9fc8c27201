/*
 * Maps business status and payroll onboarding step values to MudBlazor chip colours. Each is a
 * switch over a nullable value with a fallback branch.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utilities.MudChip
{
    public class BusinessChips
    {
        public static Color Status(BusinessStatus? status)
        {
            switch (status)
            {
                case BusinessStatus.Active:
                    return Color.Success;
                case BusinessStatus.Archived:
                    return Color.Error;
                // Archived and Inactive both give Error, so the colour alone does not tell them
                // apart. Null and unlisted values fall to Default.
                case BusinessStatus.Inactive:
                    return Color.Error;
                default:
                    return Color.Default;
            }
        }

        public static Color PayrollOnboardingStep(CheckOnboardingStep? status)
        {
            switch (status) 
            {
                case CheckOnboardingStep.None:
                    return Color.Default;
                case CheckOnboardingStep.Complete:
                    return Color.Success;
                // Every step other than None and Complete gives Warning, and so does null, because
                // null matches neither listed case.
                default:
                    return Color.Warning;
            }
        }
    }
}
