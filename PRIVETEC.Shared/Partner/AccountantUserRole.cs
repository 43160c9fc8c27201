/*
 * Lists 29 accountant permissions, each tagged with a Category string from
 * AccountantUserRoleCategory and a display label. Numbers follow declaration order, from
 * SuperAdmin at 0 to ViewReports at 28. Categories run in contiguous blocks: Admin 0-1, Payroll
 * 2-17, Portfolio 18-21, Billing 22-26 and Reporting 27-28.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Partner;

/// <summary>
/// Values are implicit, so inserting a member shifts every later number. For example, a new role
/// after Admin would turn ReopenPayroll from 2 into 3 and change the meaning of any stored
/// integers.
/// </summary>
public enum AccountantUserRole {
  /// <summary>
  /// SuperAdmin is 0, so an uninitialized AccountantUserRole variable holds SuperAdmin rather than
  /// no role.
  /// </summary>
  [Category(AccountantUserRoleCategory.ADMIN)]
  [Description("Super Admin")]
  SuperAdmin,

  [Category(AccountantUserRoleCategory.ADMIN)]
  [Description("Admin")]
  Admin,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Reopen Payroll")]
  ReopenPayroll,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Approve Payroll")]
  ApprovePayroll,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Payroll")]
  ManagePayroll,
  
  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Company")]
  ManageCompany,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Employees")]
  ManageEmployees,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Contractors")]
  ManageContractors,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Benefits")]
  ManageBenefits,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Manage Deductions")]
  ManageDeductions,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("View Payrolls")]
  ViewPayrolls,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("View Employees")]
  ViewEmployees,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("View Contractors")]
  ViewContractors,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("View Benefits")]
  ViewBenefits,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("View Deductions")]
  ViewDeductions,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Onboard Company")]
  OnboardCompany,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Onboard Employees")]
  OnboardEmployees,

  [Category(AccountantUserRoleCategory.PAYROLL)]
  [Description("Onboard Contractors")]
  OnboardContractors,

  /// <summary>
  /// The Portfolio block starts here. A member's category comes from its Category attribute alone,
  /// so moving it in the source changes its number but not its category.
  /// </summary>
  [Category(AccountantUserRoleCategory.PORTFOLIO)]
  [Description("Oboard Business")]
  OnboardBusiness,

  [Category(AccountantUserRoleCategory.PORTFOLIO)]
  [Description("Manage Business")]
  ManageBusiness,

  [Category(AccountantUserRoleCategory.PORTFOLIO)]
  [Description("Manage Business Users")]
  ManageBusinessUsers,

  [Category(AccountantUserRoleCategory.PORTFOLIO)]
  [Description("Manage Business Pricing")]
  ManageBusinessPricing,

  [Category(AccountantUserRoleCategory.BILLING)]
  [Description("Manage Billing")]
  ManageBilling,

  [Category(AccountantUserRoleCategory.BILLING)]
  [Description("Manage Billing Fees")]
  ManageBillingFees,

  [Category(AccountantUserRoleCategory.BILLING)]
  [Description("View Billing Statements")]
  ViewBillingStatements,
  
  [Category(AccountantUserRoleCategory.BILLING)]
  [Description("Delete Billing Statements")]
  DeleteBillingStatements,

  [Category(AccountantUserRoleCategory.BILLING)]
  [Description("View Garridex Statements")]
  ViewGarridexStatements,

  [Category(AccountantUserRoleCategory.REPORTING)]
  [Description("View Documents")]
  ViewDocuments,

  [Category(AccountantUserRoleCategory.REPORTING)]
  [Description("View Reports")]
  ViewReports
}

/// <summary>
/// Attribute arguments must be compile-time constants, so these are const strings; editing one
/// renames the category of every member tagged with it.
/// </summary>
public static class AccountantUserRoleCategory {
  public const string ADMIN      = "Admin";
  public const string PAYROLL    = "Payroll";
  public const string PORTFOLIO  = "Portfolio";
  public const string BILLING    = "Billing";
  public const string REPORTING  = "Reporting";
}
