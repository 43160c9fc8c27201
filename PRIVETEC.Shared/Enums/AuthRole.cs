/*
 * Lists the permissions a user can hold, 49 members in all. Each member has a CategoryAttribute
 * that names its area (Admin, Billing, Payroll or Merchant) and a DescriptionAttribute with
 * display text. Code that reads these attributes by reflection can group roles by category and
 * show labels instead of member names. Values are implicit and count from 0 in declaration order:
 * SuperAdmin is 0, ApprovePayroll 4, ViewTransaction 18 and ViewMerchantReports 48. Inserting a
 * member shifts every later number, which matters wherever roles are stored or compared as
 * integers.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum AuthRole
{
    // Admin
    [Category("Admin")]
    [Description("Super Admin")]
    SuperAdmin,
    /// <summary>
    /// Admin is value 1, so default(AuthRole) is SuperAdmin, the member that holds 0, not this
    /// role.
    /// </summary>
    [Category("Admin")]
    [Description("Admin")]
    Admin,

    // Billing
    [Category("Billing")]
    [Description("View Statements")]
    ViewBilling,
    /// <summary>
    /// Billing roles are values 2 and 3, between Admin and Payroll, so adding a Billing role here
    /// renumbers every Payroll and Merchant role.
    /// </summary>
    [Category("Billing")]
    [Description("Manage Billing")]
    ManageBilling,

    // Payroll
    [Category("Payroll")]
    [Description("Approve Payroll")]
    ApprovePayroll,
    [Category("Payroll")]
    [Description("Void Payroll")]
    VoidPayroll,
    [Category("Payroll")]
    [Description("Manage Payroll")]
    ManagePayroll,
    /// <summary>
    /// The company, employee, contractor and onboarding roles all carry the Payroll category, so
    /// grouping by category lists them with the payroll actions.
    /// </summary>
    [Category("Payroll")]
    [Description("Manage Company")]
    ManageCompany,
    [Category("Payroll")]
    [Description("Manage Employees")]
    ManageEmployees,
    [Category("Payroll")]
    [Description("Manage Contractors")]
    ManageContractors,
    [Category("Payroll")]
    [Description("Manage Benefits")]
    ManageBenefits,
    [Category("Payroll")]
    [Description("Manage Deductions")]
    ManageDeductions,
    [Category("Payroll")]
    [Description("Onboard Company")]
    OnboardCompany,
    [Category("Payroll")]
    [Description("Onboard Employees")]
    OnboardEmployees,
    [Category("Payroll")]
    [Description("Onboard Contractors")]
    OnboardContractors,
    /// <summary>
    /// The Description reads View Payroll Analytics but the member name leaves out Payroll;
    /// ViewMerchantAnalytics is the Merchant counterpart.
    /// </summary>
    [Category("Payroll")]
    [Description("View Payroll Analytics")]
    ViewAnalytics,
    [Category("Payroll")]
    [Description("View Payroll Documents")]
    ViewDocuments,
    [Category("Payroll")]
    [Description("View Payroll Reports")]
    ViewReports,

    // Merchant
    [Category("Merchant")]
    [Description("View Transaction")]
    ViewTransaction,
    /// <summary>
    /// Merchant roles begin at value 18 and are grouped by subject: transactions, subscriptions,
    /// installments, stored cards, customers, invoices, then analytics, documents and reports.
    /// </summary>
    [Category("Merchant")]
    [Description("Start Transaction")]
    StartTransaction,
    [Category("Merchant")]
    [Description("Refund Transaction")]
    RefundTransaction,
    [Category("Merchant")]
    [Description("Void Transaction")]
    VoidTransaction,
    [Category("Merchant")]
    [Description("Send Transaction Receipt")]
    SendTransactionReceipt,
    /// <summary>
    /// Member names say Recurring but the Descriptions say Subscription, so code names and display
    /// text differ for all five of these roles.
    /// </summary>
    [Category("Merchant")]
    [Description("View Subscription")]
    ViewRecurring,
    [Category("Merchant")]
    [Description("Create Subscription")]
    CreateRecurring,
    [Category("Merchant")]
    [Description("Update Subscription")]
    UpdateRecurring,
    [Category("Merchant")]
    [Description("Submit Subscription")]
    SubmitRecurring,
    [Category("Merchant")]
    [Description("Delete Subscription")]
    DeleteRecurring,
    [Category("Merchant")]
    [Description("View Installment")]
    ViewInstallment,
    [Category("Merchant")]
    [Description("Create Installment")]
    CreateInstallment,
    [Category("Merchant")]
    [Description("Update Installment")]
    UpdateInstallment,
    [Category("Merchant")]
    [Description("Submit Installment")]
    SubmitInstallment,
    [Category("Merchant")]
    [Description("Delete Installment")]
    DeleteInstallment,
    [Category("Merchant")]
    [Description("View Stored Card")]
    ViewStoredCard,
    [Category("Merchant")]
    [Description("Create Stored Card")]
    CreateStoredCard,
    [Category("Merchant")]
    [Description("Update Stored Card")]
    UpdateStoredCard,
    [Category("Merchant")]
    [Description("Delete Stored Card")]
    DeleteStoredCard,
    [Category("Merchant")]
    [Description("View Customer")]
    ViewCustomer,
    [Category("Merchant")]
    [Description("Create Customer")]
    CreateCustomer,
    [Category("Merchant")]
    [Description("Update Customer")]
    UpdateCustomer,
    [Category("Merchant")]
    [Description("Delete Customer")]
    DeleteCustomer,
    [Category("Merchant")]
    [Description("View Invoice")]
    ViewInvoice,
    [Category("Merchant")]
    [Description("Send Invoice")]
    SendInvoice,
    [Category("Merchant")]
    [Description("Create Invoice")]
    CreateInvoice,
    [Category("Merchant")]
    [Description("Update Invoice")]
    UpdateInvoice,
    [Category("Merchant")]
    [Description("Delete Invoice")]
    DeleteInvoice,
    [Category("Merchant")]
    [Description("View Merchant Analytics")]
    ViewMerchantAnalytics,
    [Category("Merchant")]
    [Description("View Merchant Documents")]
    ViewMerchantDocuments,
    /// <summary>
    /// The last member, value 48; appending after it leaves every existing value unchanged.
    /// </summary>
    [Category("Merchant")]
    [Description("View Merchant Reports")]
    ViewMerchantReports
}
