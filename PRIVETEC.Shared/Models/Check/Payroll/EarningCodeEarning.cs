/*
 * Pairs a Check earning code with either hours or an amount. The Hourly and NonHourly factories
 * each set one of the two and leave the other null.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Models.Check.Payroll;

public class EarningCodeEarning
{
    public EarningCodeEarning() { }

    public static EarningCodeEarning Hourly(CheckEarningCode earningCode, decimal? hours)
        => new(earningCode: earningCode, hours: hours);

    public static EarningCodeEarning NonHourly(CheckEarningCode earningCode, decimal? amount)
        => new(earningCode: earningCode, amount: amount);

    private EarningCodeEarning(CheckEarningCode earningCode, decimal? amount = null, decimal? hours = null)
    {
        EarningCode = earningCode;
        Amount = amount;
        Hours = hours;
    }

    /// <summary>
    /// This reads through EarningCode, so it throws if EarningCode is null, for example after the
    /// parameterless constructor.
    /// </summary>
    public string CodeId => EarningCode.Id;
    public CheckEarningCode EarningCode { get; set; }
    public decimal? Amount { get; set; }
    public decimal? Hours { get; set; }
}
