using PRIVETEC.Shared.Enums;

namespace PRIVETEC.BusinessPortal.Client.Utils;

/// <summary>
/// Each property gives the roles that may open a page or run an action; a property builds a new
/// array on every read, so callers can never change the shared lists.
/// </summary>
public static class AuthorizationMap
{
    /// <summary>
    /// Lists every role used in the onboarding steps of a payroll setup, so it is wider than
    /// OnboardCompany alone.
    /// </summary>
    public static AuthRole[] OnboardPayroll => [
        AuthRole.OnboardCompany,
        AuthRole.ManageCompany,
        AuthRole.ManageEmployees,
        AuthRole.ManageContractors,
        AuthRole.ManageBenefits,
        AuthRole.ManageDeduction
    ];
    /// <summary>
    /// Only InternalDeveloper; Admins adds InternalAdmin on top of it.
    /// </summary>
    public static AuthRole[] SuperAdmin => [
        AuthRole.InternalDeveloper
    ];

    public static AuthRole[] Admins =>
        [
            AuthRole.InternalDeveloper,
            AuthRole.InternalAdmin
        ];

    /// <summary>
    /// Uses the same single role as ManagePayroll, so the two lists grant the same access.
    /// </summary>
    public static AuthRole[] PayrollsTable => [AuthRole.ManagePayroll];
    public static AuthRole[] ViewDocuments => [AuthRole.ViewDocument];
    public static AuthRole[] ViewAnalytics => [AuthRole.ViewAnalytics];
    public static AuthRole[] ViewReports => [AuthRole.ViewReports];
    
    public static AuthRole[] ApprovePayroll => [AuthRole.ApprovePayroll];
    public static AuthRole[] VoidPayroll => [AuthRole.VoidPayroll];
    public static AuthRole[] ManagePayroll => [AuthRole.ManagePayroll];

    public static AuthRole[] ManageCompanyPage => [AuthRole.ManageCompany];
    public static AuthRole[] ManageEmployeesPages => [AuthRole.ManageEmployees];
    public static AuthRole[] ManageContractorsPages => [AuthRole.ManageContractors];
    public static AuthRole[] ManageBenefitsPages => [AuthRole.ManageBenefits];
    public static AuthRole[] ManageDeductionsPages => [AuthRole.ManageDeduction];


    public static AuthRole[] OnboardEmployee => [AuthRole.OnboardEmployee];
    public static AuthRole[] OnboardContractor => [AuthRole.OnboardContractor];
    public static AuthRole[] OnboardCompany => [
        AuthRole.OnboardCompany
    ];
}
