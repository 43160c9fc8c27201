/*
 * Pay periods for quoting a wage rate. The WageType attribute maps Hourly to WageType.Hourly and
 * every other period to WageType.Salary.
 */
namespace PRIVETEC.Shared.Payroll.Wage;

public enum WagePeriod
{
    [WageType(WageType.Hourly)]
    Hourly,
    
    [WageType(WageType.Salary)]
    Daily,
    [WageType(WageType.Salary)]
    Weekly,
    [WageType(WageType.Salary)]
    Biweekly,
    [WageType(WageType.Salary)]
    Semimonthly,
    [WageType(WageType.Salary)]
    Monthly,
    [WageType(WageType.Salary)]
    Quarterly,
    [WageType(WageType.Salary)]
    Annually
}
