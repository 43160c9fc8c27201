/*
 * Category labels for business user roles; ADMIN, PAYROLL and BILLING match
 * CorporationUserRoleCategory's texts.
 */
namespace PRIVETEC.Shared.Consts.Auth;

public static class BusinessUserRoleCategory
{
    public const string ADMIN = "Admin";

    public const string BILLING = "Billing";

    public const string PAYROLL = "Payroll";

    public const string MERCHANT = "Merchant";
}
