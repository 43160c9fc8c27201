/*
 * Turns Check payroll enums into MudBlazor chip colours, with one static method per enum. Every
 * method takes a nullable value, and null or any unlisted value ends in the default path, which
 * returns Default in all five methods. The methods share no state, so they can be called in any
 * order.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utilities.MudChip
{
    public static class PayrollChips
    {
        public static Color OnboardStatus(CheckOnboardStatus? status)
        {
            switch (status)
            {
                // Pending shows as Error, so onboarding runs Error, Warning, Success as it goes
                // from Pending through InProgress to Completed.
                case CheckOnboardStatus.Pending:
                    return Color.Error;
                case CheckOnboardStatus.InProgress:
                    return Color.Warning;
                case CheckOnboardStatus.Completed:
                    return Color.Success;
                default:
                    return Color.Default;
            }
        }

        public static Color ImplementationStatus(CheckImplementationStatus? status)
        {
            switch (status)
            {
                // Initializing gives Warning, the middle stage gives Info, and Complete gives
                // Success.
                case CheckImplementationStatus.Initializing:
                    return Color.Warning;
                case CheckImplementationStatus.Syncrhonizing:
                    return Color.Info;
                case CheckImplementationStatus.Complete:
                    return Color.Success;
                default:
                    return Color.Default;
            }
        }

        public static Color KybStatus(CheckKYBStatus? status)
        {
            switch (status)
            {
                // All five listed KYB statuses, Pending through Blocked, return Warning. Only null
                // and unlisted values differ, as Default.
                case CheckKYBStatus.Pending:
                    return Color.Warning;
                case CheckKYBStatus.InReview:
                    return Color.Warning;
                case CheckKYBStatus.Approved:
                    return Color.Warning;
                case CheckKYBStatus.Rejected:
                    return Color.Warning;
                case CheckKYBStatus.Blocked:
                    return Color.Warning;
                default:
                    return Color.Default;
            }
        }

        public static Color PayrollStatus(CheckPayrollStatus? status)
        {
            switch (status)
            {
                // Draft gives Default, the same as null. Voided and Failed share Error, so a chip
                // cannot tell them apart.
                case CheckPayrollStatus.Draft:
                    return Color.Default;
                case CheckPayrollStatus.Pending:
                    return Color.Warning;
                case CheckPayrollStatus.Processing:
                    return Color.Info;
                case CheckPayrollStatus.Processed:
                    return Color.Success;
                case CheckPayrollStatus.Voided:
                    return Color.Error;
                case CheckPayrollStatus.Failed:
                    return Color.Error;
                default:
                    return Color.Default;
            }
        }

        public static Color BenefitPeriod(CheckBenefitPeriod? status)
        {
            // Only PAY_PERIOD gives Info. Any other period, or null, compares unequal and returns
            // Default.
            if(status == CheckBenefitPeriod.PAY_PERIOD)
            {
                return Color.Info;
            }
            return Color.Default;
        }
    }
}
