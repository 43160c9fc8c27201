/*
 * Holds two fixed billing action items, both of Critical severity and both linking to the billing
 * statements page.
 */
using PRIVETEC.BusinessPortal.Client.Enums;
using PRIVETEC.BusinessPortal.Client.Models;
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.BusinessPortal.Client.ActionItems
{
    public static class BillingActionItems
    {
        /// <summary>
        /// This is a shared static instance. ActionItem has only getters, so every user of this
        /// field sees the same values.
        /// </summary>
        public static readonly ActionItem NO_BILLING_ACCOUNT = new ActionItem(
            category: ActionItemCategory.Billing,
            severity: ActionItemSeverity.Critical,
            description: "Billing account is required",
            url: BillingRoutes.Statements.Url);

        public static readonly ActionItem BILLING_ACCOUNT_NOT_VERIFIED = new ActionItem(
            category: ActionItemCategory.Billing,
            severity: ActionItemSeverity.Critical,
            description: "Billing account is requires verification",
            url: BillingRoutes.Statements.Url);
    }
}
