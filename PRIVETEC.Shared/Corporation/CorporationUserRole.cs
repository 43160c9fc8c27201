/*
 * Defines the permissions a corporation user can hold, each tagged with a display description and
 * a category from CorporationUserRoleCategory, grouping them into admin, payroll, portfolio,
 * billing and reporting sets. Values are numbered implicitly in declaration order, starting from
 * SuperAdmin = 0.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Corporation;

public enum CorporationUserRole
{
    [Category(CorporationUserRoleCategory.ADMIN), Description("Super Admin")]
    SuperAdmin = 0,
    [Category(CorporationUserRoleCategory.ADMIN), Description("Admin")]
    Admin,

    /// <summary>
    /// Payroll permissions take values 2 through 17, from ReopenPayroll to OnboardContractors.
    /// </summary>
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Reopen Payroll")]
    ReopenPayroll,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Approve Payroll")]
    ApprovePayroll,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Payroll")]
    ManagePayroll,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Company")]
    ManageCompany,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Employees")]
    ManageEmployees,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Contractors")]
    ManageContractors,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Benefits")]
    ManageBenefits,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Manage Deductions")]
    ManageDeductions,

    [Category(CorporationUserRoleCategory.PAYROLL), Description("View Payrolls")]
    ViewPayrolls,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("View Employees")]
    ViewEmployees,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("View Contractors")]
    ViewContractors,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("View Benefits")]
    ViewBenefits,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("View Deductions")]
    ViewDeductions,

    [Category(CorporationUserRoleCategory.PAYROLL), Description("Onboard Company")]
    OnboardCompany,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Onboard Employees")]
    OnboardEmployees,
    [Category(CorporationUserRoleCategory.PAYROLL), Description("Onboard Contractors")]
    OnboardContractors,


    //Portfolio
    [Category(CorporationUserRoleCategory.PORTFOLIO), Description("Oboard Business")]
    OnboardBusiness,
    /// <summary>
    /// OnboardBusiness above is 18, so ManageBusiness is 19, ManageBusinessUsers 20 and
    /// ViewBillingStatements 21.
    /// </summary>
    [Category(CorporationUserRoleCategory.PORTFOLIO), Description("Manage Business")]
    ManageBusiness,
    [Category(CorporationUserRoleCategory.PORTFOLIO), Description("Manage Business Users")]
    ManageBusinessUsers,
    //Billing (Billing)
    [Category(CorporationUserRoleCategory.BILLING), Description("View Billing Statements")]
    ViewBillingStatements,

    /// <summary>
    /// Reporting permissions end the list at 22 and 23. Inserting a member anywhere but the end
    /// renumbers every later member and changes the meaning of any value already kept as a number.
    /// </summary>
    [Category(CorporationUserRoleCategory.REPORTING), Description("View Documents")]
    ViewDocuments,
    [Category(CorporationUserRoleCategory.REPORTING), Description("View Reports")]
    ViewReports,
}

/// <summary>
/// Members are const because attribute arguments must be compile-time constants, as the Category
/// attributes above require.
/// </summary>
public static class CorporationUserRoleCategory
{
    public const string ADMIN = "Admin";
    public const string PAYROLL = "Payroll";
    public const string PORTFOLIO = "Portfolio";
    public const string BILLING = "Billing";
    public const string REPORTING = "Reporting";
}
