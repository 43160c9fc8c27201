/*
 * Pay rate multipliers: 1.5 for overtime and holiday pay, and 2 for double overtime.
 */
namespace PRIVETEC.Shared.Consts.Payroll;

public static class RateMultipliers
{    
    public static readonly decimal OVERTIME = 1.5M;
    public static readonly decimal DOUBLE_OVERTIME = 2M;
    public static readonly decimal HOLIDAY_PAY = 1.5M;
}
