/*
 * Route segment names for the API controllers. Each constant's value is its own identifier through
 * nameof, so Payroll gives "Payroll", and renaming a constant also changes the route text built
 * from it.
 */
namespace PRIVETEC.Shared.HttpClients;

/// <summary>
/// Controller segment of the API routes, e.g. "Payroll" in "Payroll/Get".
/// </summary>
public static class ControllerName
{
    public const string CorporationUser = nameof(CorporationUser);
    public const string EarningCode = nameof(EarningCode);
    public const string EmployeeTimecard = nameof(EmployeeTimecard);
    public const string EmployeeTimecardBreak = nameof(EmployeeTimecardBreak);
    public const string Onboard = nameof(Onboard);
    public const string PartnerUser = nameof(PartnerUser);
    public const string PaySchedule = nameof(PaySchedule);
    public const string Payroll = nameof(Payroll);
    public const string TimekeepingSettings = nameof(TimekeepingSettings);
    public const string Workplace = nameof(Workplace);
}
