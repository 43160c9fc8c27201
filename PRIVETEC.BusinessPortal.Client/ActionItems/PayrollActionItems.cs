/*
 * Holds one fixed payroll action item of Urgent severity that links to the payroll company page.
 */
using PRIVETEC.BusinessPortal.Client.Enums;
using PRIVETEC.BusinessPortal.Client.Models;
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.BusinessPortal.Client.ActionItems
{
    public static class PayrollActionItems
    {
        /// <summary>
        /// Urgent is one step below Critical in ActionItemSeverity.
        /// </summary>
        public static readonly ActionItem ONBOARDING_INCOMPLETE = new ActionItem(
            category: ActionItemCategory.Payroll,
            severity: ActionItemSeverity.Urgent,
            description: "Payroll onboarding is not completed",
            url: PayrollRoutes.Company.Url);
    }
}
