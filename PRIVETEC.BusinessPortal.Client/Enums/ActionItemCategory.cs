/*
 * The areas of the portal that an action item can belong to.
 */
namespace PRIVETEC.BusinessPortal.Client.Enums
{
    public enum ActionItemCategory
    {
        Payroll,
        Merchant,
        Billing,
        Account,
        Admin
    }
}
