/*
 * Pairs an earning code with either a money amount or a number of hours. The argument type picks
 * the constructor, which sets one value and leaves the other null.
 */
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckEarningCodePair
    {
        public CheckEarningCodePair(CheckEarningCode earningCode, decimal? amount)
        {
            EarningCode = earningCode;
            Amount = amount;
        }

        public CheckEarningCodePair(CheckEarningCode earningCode, double? hours)
        {
            EarningCode = earningCode;
            Hours = hours;
        }

        /// <summary>
        /// Reads through EarningCode, so it throws if EarningCode is null.
        /// </summary>
        public string CodeId { get => EarningCode.Id; }

        public CheckEarningCode EarningCode { get; }

        public decimal? Amount { get; set; }


        public double? Hours { get; set; }

    }
}
