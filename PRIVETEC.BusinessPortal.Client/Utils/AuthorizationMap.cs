/*
 * Names the sets of AuthRole values tied to portal areas and actions, each exposed as a static
 * array property. Most sets hold one role, while OnboardPayroll bundles company onboarding with
 * the company, employee, contractor, benefit and deduction management roles.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.BusinessPortal.Client.Utils;

public static class AuthorizationMap
{
    /// <summary>
    /// Every property is expression-bodied, so each read builds a new array, and a caller that
    /// changes the returned array does not affect later reads.
    /// </summary>
    public static AuthRole[] OnboardPayroll => [
        AuthRole.OnboardCompany,
        AuthRole.ManageCompany,
        AuthRole.ManageEmployees,
        AuthRole.ManageContractors,
        AuthRole.ManageBenefits,
        AuthRole.ManageDeductions
    ];
    /// <summary>
    /// Only SuperAdmin; Admins adds Admin on top of it.
    /// </summary>
    public static AuthRole[] SuperAdmin => [
        AuthRole.SuperAdmin
    ];

    public static AuthRole[] Admins =>
        [
            AuthRole.SuperAdmin,
            AuthRole.Admin
        ];

    /// <summary>
    /// PayrollsTable and ManagePayroll return the same single role but are separate properties, so
    /// editing one leaves the other as it is.
    /// </summary>
    public static AuthRole[] PayrollsTable => [AuthRole.ManagePayroll];
    public static AuthRole[] ViewDocuments => [AuthRole.ViewDocuments];
    public static AuthRole[] ViewAnalytics => [AuthRole.ViewAnalytics];
    public static AuthRole[] ViewReports => [AuthRole.ViewReports];
    
    public static AuthRole[] ApprovePayroll => [AuthRole.ApprovePayroll];
    public static AuthRole[] VoidPayroll => [AuthRole.VoidPayroll];
    public static AuthRole[] ManagePayroll => [AuthRole.ManagePayroll];

    public static AuthRole[] ManageCompanyPage => [AuthRole.ManageCompany];
    public static AuthRole[] ManageEmployeesPages => [AuthRole.ManageEmployees];
    public static AuthRole[] ManageContractorsPages => [AuthRole.ManageContractors];
    public static AuthRole[] ManageBenefitsPages => [AuthRole.ManageBenefits];
    public static AuthRole[] ManageDeductionsPages => [AuthRole.ManageDeductions];


    public static AuthRole[] OnboardEmployee => [AuthRole.OnboardEmployees];
    public static AuthRole[] OnboardContractor => [AuthRole.OnboardContractors];
    public static AuthRole[] OnboardCompany => [
        AuthRole.OnboardCompany
    ];
}
