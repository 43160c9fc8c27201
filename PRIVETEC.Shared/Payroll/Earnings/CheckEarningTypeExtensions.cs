/*
 * Groups earning types in three ways: which count as hourly-style, which are turned off for exempt
 * employees, and which may be used to define an earning code.
 */
namespace PRIVETEC.Shared.Payroll.Earnings;

public static class CheckEarningTypeExtensions
{
    public static bool CheckHourlyType(this CheckEarningType earningType) =>
        earningType is 
            CheckEarningType.Salaried or
            CheckEarningType.Hourly or
            CheckEarningType.Overtime or
            CheckEarningType.DoubleOvertime or
            CheckEarningType.PaidHoliday or
            CheckEarningType.PTO or
            CheckEarningType.Sick;

    public static bool DisableForExempt(this CheckEarningType earningType) =>
        earningType is 
            CheckEarningType.Overtime or
            CheckEarningType.DoubleOvertime or
            CheckEarningType.PaidHoliday;

    /// <summary>
    /// Excludes five of the seven hourly-style types, leaving PTO and Sick as the only hourly-style
    /// types allowed; both shareholder types are excluded as well.
    /// </summary>
    public static bool AllowAsEarningCodeType(this CheckEarningType earningType) =>
        earningType is not
            (CheckEarningType.Salaried or
            CheckEarningType.Hourly or
            CheckEarningType.Overtime or
            CheckEarningType.DoubleOvertime or
            CheckEarningType.PaidHoliday or
            CheckEarningType.ShareholderBenefits or
            CheckEarningType.ShareholderHsa);
}
