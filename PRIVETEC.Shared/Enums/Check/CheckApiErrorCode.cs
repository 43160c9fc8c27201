/*
 * Names the error codes the payroll API can return, so that a snake_case code string in a response
 * turns into a typed member and back. The JsonStringEnumMemberConverter on the type uses each
 * member's EnumMember value as its JSON string. The Description holds a spaced, title-case label
 * for display. No member sets a number, so the integer values follow declaration order, from
 * AddressInvalid at 0 to CompanyTaxSetupRequired at 28.
 */
using System.Text.Json.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

/// <summary>
/// The converter is attached to the type itself, so every property of this enum type gets the
/// string form wherever it is serialized with System.Text.Json.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckApiErrorCode
{
  [EnumMember(Value = "address_invalid")]
  [Description("Address Invalid")]
  AddressInvalid,
  [EnumMember(Value = "api_error")]
  [Description("Api Error")]
  ApiError,
  [EnumMember(Value = "contractor_payment_already_exists")]
  [Description("Contractor Payment Already Exists")]
  ContractorPaymentAlreadyExists,
  [EnumMember(Value = "employee_benefit_already_exists")]
  [Description("Employee Benefit Already Exists")]
  EmployeeBenefitAlreadyExists,
  [EnumMember(Value = "net_pay_negative")]
  [Description("Net Pay Negative")]
  NetPayNegative,
  [EnumMember(Value = "non_empty_payroll_required")]
  [Description("Non Empty Payroll Required")]
  NonEmptyPayrollRequired,
  [EnumMember(Value = "non_managed_payroll_update_invalid")]
  [Description("Non Managed Payroll Update Invalid")]
  NonManagedPayrollUpdateInvalid,
  /// <summary>
  /// The JSON text comes from the EnumMember value and not from the C# member name or label.
  /// Renaming the member therefore leaves what is sent and read unchanged.
  /// </summary>
  [EnumMember(Value = "non_managed_payroll_void_invalid")]
  [Description("Non Manaded Payroll Void Invalid")]
  NonManadedPayrollVoidInvalid,
  [EnumMember(Value = "not_authenticated")]
  [Description("Not Authenticated")]
  NotAuthenticated,
  [EnumMember(Value = "not_found")]
  [Description("Not Found")]
  NotFound,
  [EnumMember(Value = "off_cycle_options_invalid")]
  [Description("Off Cycle Options Invalid")]
  OffCycleOptionsInvalid,
  [EnumMember(Value = "payroll_approval_deadline_expired")]
  [Description("Payroll Approval Deadline Expired")]
  PayrollApprovalDeadlineExpired,
  [EnumMember(Value = "payroll_already_approved")]
  [Description("Payroll Already Approved")]
  PayrollAlreadyApproved,
  [EnumMember(Value = "payroll_date_invalid")]
  [Description("Payroll Date Invalid")]
  PayrollDateInvalid,
  [EnumMember(Value = "payroll_item_already_exists")]
  [Description("Payroll Item Already Exists")]
  PayrollItemAlreadyExists,
  [EnumMember(Value = "payroll_item_limit_exceeded")]
  [Description("Payroll Item Limit Exceeded")]
  PayrollItemLimitExceeded,
  [EnumMember(Value = "payroll_reopening_invalid")]
  [Description("Payroll Reopening Invalid")]
  PayrollReopeningInvalid,
  [EnumMember(Value = "permission_denied")]
  [Description("Permission Denied")]
  PermissionDenied,
  [EnumMember(Value = "post_tax_deduction_invalid")]
  [Description("Post Tax Deduction Invalid")]
  PostTaxDeductionInvalid,
  [EnumMember(Value = "routing_number_invalid")]
  [Description("Routing Number Invalid")]
  RoutingNumberInvalid,
  [EnumMember(Value = "start_date_invalid")]
  [Description("Start Date Invalid")]
  StartDateInvalid,
  [EnumMember(Value = "state_not_supported")]
  [Description("State Not Supported")]
  StateNotSupported,
  [EnumMember(Value = "throttled")]
  [Description("Throttled")]
  Throttled,
  [EnumMember(Value = "unapproved_payroll_void_invalid")]
  [Description("Unapproved Payroll Void Invalid")]
  UnapprovedPayrollVoidInvalid,
  [EnumMember(Value = "validation_error")]
  [Description("Validation Error")]
  ValidationError,
  [EnumMember(Value = "voided_payroll_reopening_invalid")]
  [Description("Voided Payroll Reopening Invalid")]
  VoidedPayrollReopeningInvalid,
  [EnumMember(Value = "void_already_exists")]
  [Description("Void Already Exists")]
  VoidAlreadyExists,
  [EnumMember(Value = "void_invalid")]
  [Description("Void Invalid")]
  VoidInvalid,
  /// <summary>
  /// This member sits last at 28. Moving any member changes the integer of each member after it,
  /// which matters wherever the number rather than the string is stored.
  /// </summary>
  [EnumMember(Value = "company_tax_setup_required")]
  [Description("Company Tax Setup Required")]
  CompanyTaxSetupRequired,
}
