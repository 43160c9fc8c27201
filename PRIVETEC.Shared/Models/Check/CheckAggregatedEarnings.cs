/*
 * Rolls an employee's CheckEarning records up into one total per earning type plus one
 * hours-or-amount pair per configured earning code, prices them into gross pay, and turns the
 * totals back into earning and reimbursement items. The check constructor runs Build, which sums
 * by type, fills the code pairs through BuildEarningCodes and then nulls out zeros. Callers may
 * then edit totals, merge another instance with CombineEarnings, or clear groups with
 * ZeroNonHourly and ZeroReimbursement. Deconstruct finally emits items whose amounts come from
 * PayRate, PayFrequency and the totals. IsSalaryRate switches both GetRegularEarnings and
 * Deconstruct between salary pricing and per-hour pricing.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Responses.Check;
using PRIVETEC.Shared.Utilities;

namespace PRIVETEC.Shared.Models.Check
{
    /// <summary>
    /// Across this class a null total means no value for that type, and EmptyZeroValues keeps that
    /// rule by turning every zero or negative total into null; the nullable comparisons such as
    /// RegularHours &gt; 0 are false for null, so null totals are skipped when pricing and emitting
    /// items.
    /// </summary>
    public class CheckAggregatedEarnings
    {
        #region Statement Items
        /// <summary>
        /// Used when there are no earnings yet: passing an empty list to BuildEarningCodes still
        /// adds one pair for every earning code, each with null hours or amount. Workplace and
        /// PayRate are left unset here, so GetRegularEarnings returns 0 until PayRate is assigned.
        /// </summary>
        public CheckAggregatedEarnings(CheckEmployee employee, List<CheckEarningCode> earningCodes, CheckPayFrequency? payFrequency)
        {
            Employee = employee;
            EarningCodes = earningCodes;
            PayFrequency = payFrequency;

            // The pair lists must exist before BuildEarningCodes, which only appends to them.
            HourlyEarningCodes = new List<CheckEarningCodePair>();
            NonHourlyEarningCodes = new List<CheckEarningCodePair>();

            BuildEarningCodes(new List<CheckEarning>());
        }
        #endregion

        #region Check Items
        /// <summary>
        /// The two CanSet flags are only stored here. Nothing in this class reads them, and Build
        /// does not set Reimbursements or ReimbursementDescription.
        /// </summary>
        public CheckAggregatedEarnings(List<CheckEarning> earnings, List<CheckEarningCode> earningCodes, CheckEmployee employee, CheckWorkplace workplace, CheckPayFrequency? payFrequency, 
            decimal? payRate = null, bool canSet_NonHourly = false, bool canSet_Reimbursements = false)
        {
            EarningCodes = earningCodes;
            Employee = employee;
            Workplace = workplace;
            PayFrequency = payFrequency;
            PayRate = payRate;
            // Created before Build, because Build reaches BuildEarningCodes, which appends to
            // these lists.
            HourlyEarningCodes = new List<CheckEarningCodePair>();
            NonHourlyEarningCodes = new List<CheckEarningCodePair>();
            CanSet_NonHourly = canSet_NonHourly;
            CanSet_Reimbursement = canSet_Reimbursements;

            Build(earnings);
        }
        #endregion

        #region Attributes
        public List<CheckEarningCode> EarningCodes { get; set; }

        public CheckPayFrequency? PayFrequency { get; set; }

        public CheckEmployee Employee { get; set; }

        public CheckWorkplace? Workplace { get; set; }

        public decimal? PayRate { get; set; }

        /// <summary>
        /// Build sets this to true when any input earning is a salary type and never sets it back
        /// to false.
        /// </summary>
        public bool IsSalaryRate { get; set; } = false;

        public bool CanSet_NonHourly { get; set; } = false;

        public bool CanSet_Reimbursement { get; set; } = false;

        /// <summary>
        /// Recomputed on every read from the current totals. Reimbursements are not part of it.
        /// </summary>
        public decimal GrossEarnings
        {
            get
            {
                return GetRegularEarnings() + GetOtherEarnings();
            }
        }

        public decimal? RegularHours { get; set; }
    
        public decimal? OvertimeHours { get; set; }
       
        public decimal? DoubleOvertimeHours { get; set; }
      
        public decimal? PaidHolidayHours { get; set; }
   
        public decimal? PTOHours { get; set; }
        
        public decimal? SickHours { get; set; }

        public decimal? Bonus { get; set; }

        public decimal? Commission { get; set; }

        public decimal? CashTips { get; set; }

        public decimal? PaycheckTips { get; set; }

        public decimal? Severance { get; set; }

        public decimal? GroupTermLife { get; set; }

        public decimal? OtherImputed { get; set; }

        public List<CheckEarningCodePair> HourlyEarningCodes { get; set; }

        public List<CheckEarningCodePair> NonHourlyEarningCodes { get; set; }

        public decimal? Reimbursements { get; set; }

        public string? ReimbursementDescription { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// With no PayRate the result is 0. A salaried instance with a pay frequency returns only
        /// the salary gross and ignores every hour total. A salaried instance without a frequency
        /// falls through to per-hour pricing.
        /// </summary>
        public decimal GetRegularEarnings()
        {
            decimal total = 0;

            if (!PayRate.HasValue) return total;

            if (IsSalaryRate)
            {
                if (PayFrequency.HasValue)
                {
                    return WageCalculator.CalculateSalaryGrossPay(PayRate.Value, PayFrequency.Value);
                }
            }

            if (RegularHours > 0)
            {
                total += WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)RegularHours.Value);
            }

            if (OvertimeHours > 0)
            {
                // Overtime uses 1.5 times the rate, so a rate of 20 prices overtime hours at 30;
                // double overtime uses 2 times the rate, so 40.
                total += WageCalculator.CalculateHourlyGrossPay((PayRate.Value * 1.5m), (double)OvertimeHours.Value);
            }

            if (DoubleOvertimeHours > 0)
            {
                total += WageCalculator.CalculateHourlyGrossPay((PayRate.Value * 2m), (double)DoubleOvertimeHours.Value);
            }

            if (PaidHolidayHours > 0)
            {
                total += WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)PaidHolidayHours.Value);
            }

            if (PTOHours > 0)
            {
                total += WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)PTOHours.Value);
            }

            if (SickHours > 0)
            {
                total += WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)SickHours.Value);
            }

            // Hours on custom hourly earning codes are priced at the plain rate, with no overtime
            // factor.
            foreach (var p in HourlyEarningCodes)
            {
                if (p.Hours > 0)
                {
                    total += WageCalculator.CalculateHourlyGrossPay(PayRate.Value, p.Hours.Value);
                }
            }

            return total;
        }

        /// <summary>
        /// A null total counts as 0. The result is the flat amounts plus every non-hourly code
        /// amount, with no PayRate involved.
        /// </summary>
        public decimal GetOtherEarnings()
        {
            var total = (decimal)0;

            total = total + (Bonus ?? 0);

            total = total + (Commission ?? 0);

            total = total + (CashTips ?? 0);

            total = total + (PaycheckTips ?? 0);

            total = total + (Severance ?? 0);

            total = total + (GroupTermLife ?? 0);

            total = total + (OtherImputed ?? 0);

            foreach (var cp in NonHourlyEarningCodes)
            {
                total = total + (cp.Amount ?? 0);
            }

            return total;
        }

        /// <summary>
        /// Overwrites every type total from the given list but leaves PayRate and the reimbursement
        /// fields as they are. Each call appends another pair per code to the code lists.
        /// </summary>
        public void Build(List<CheckEarning> earnings)
        {
            //Earnings Lists should be the same just added with different amounts from check payroll item given a worked period

            if (earnings.Any(x => x.IsSalaryType))
            {
                IsSalaryRate = true;
            }

            // Hourly and Salaried records both feed RegularHours, and a record with null hours
            // adds 0.
            RegularHours = earnings
                .Where(x => x.Type == CheckEarningType.Hourly || x.Type == CheckEarningType.Salaried)
                .Sum(e => e.Hours??0);

            OvertimeHours = earnings
                .Where(x => x.Type == CheckEarningType.Overtime)
                .Sum(e => e.Hours??0);

            DoubleOvertimeHours = earnings
                .Where(x => x.Type == CheckEarningType.DoubleOvertime)
                .Sum(e => e.Hours??0);

            PaidHolidayHours = earnings
                .Where(x => x.Type == CheckEarningType.PaidHoliday)
                .Sum(e => e.Hours??0);

            PTOHours = earnings
                .Where(x => x.Type == CheckEarningType.PTO)
                .Sum(e => e.Hours??0);

            SickHours = earnings
                .Where(x => x.Type == CheckEarningType.Sick)
                .Sum(e => e.Hours??0);

            Bonus = earnings
                .Where(x => x.Type == CheckEarningType.Bonus)
                .Sum(e => e.Amount);

            Commission = earnings
                .Where(x => x.Type == CheckEarningType.Commission)
                .Sum(e => e.Amount);

            CashTips = earnings
                .Where(x => x.Type == CheckEarningType.CashTips)
                .Sum(e => e.Amount);

            PaycheckTips = earnings
                .Where(x => x.Type == CheckEarningType.PaycheckTips)
                .Sum(e => e.Amount);

            Severance = earnings
                .Where(x => x.Type == CheckEarningType.Severance)
                .Sum(e => e.Amount);

            GroupTermLife = earnings
                .Where(x => x.Type == CheckEarningType.GroupTermLife)
                .Sum(e => e.Amount);

            OtherImputed = earnings
                .Where(x => x.Type == CheckEarningType.OtherImputed)
                .Sum(e => e.Amount);

            // Records tied to an earning code are summed per code here, in addition to the
            // per-type sums above.
            BuildEarningCodes(earnings);

            // Run last so that every total that came out as 0 is stored as null.
            EmptyZeroValues();
        }

        /// <summary>
        /// Each code's kind, as judged by WageCalculator.IsEarningTypeHourly on its type, decides
        /// whether its records' hours or amounts are summed. Records are matched on EarningCode
        /// equal to the code's Id, so two records on one hourly code with 3 and 4 hours give a pair
        /// with 7 hours.
        /// </summary>
        public void BuildEarningCodes(List<CheckEarning> earnings)
        {
            foreach (var earningCode in EarningCodes)
            {
                if (WageCalculator.IsEarningTypeHourly(earningCode.Type))
                {
                    var pair = new CheckEarningCodePair(earningCode, Convert.ToDecimal(earnings.Where(x => x.EarningCode == earningCode.Id)
                        .Sum(x => x.Hours)));

                    // A sum of 0 or less is stored as null, as EmptyZeroValues does for the type
                    // totals.
                    pair.Hours = pair.Hours > 0 ? pair.Hours : null;

                    HourlyEarningCodes.Add(pair);
                }
                else
                {
                    var pair = new CheckEarningCodePair(earningCode, Convert.ToDecimal(earnings.Where(x => x.EarningCode == earningCode.Id)
                        .Sum(x => x.Amount)));

                    pair.Amount = pair.Amount > 0 ? pair.Amount : null;

                    NonHourlyEarningCodes.Add(pair);
                }
            }
        }

        /// <summary>
        /// Not an addition: each total keeps its own value when that value is non-null and only
        /// otherwise takes the other instance's value. With Bonus null here and 50 there the result
        /// is 50; with 20 here and 50 there it stays 20. A total that is null on both sides becomes
        /// 0 and then null again through EmptyZeroValues. IsSalaryRate, PayRate and
        /// ReimbursementDescription are not merged.
        /// </summary>
        public void CombineEarnings(CheckAggregatedEarnings aggregatedEarnings)
        {
            RegularHours = RegularHours ?? aggregatedEarnings.RegularHours ?? 0;

            OvertimeHours = OvertimeHours ?? aggregatedEarnings.OvertimeHours ?? 0;

            DoubleOvertimeHours = DoubleOvertimeHours ?? aggregatedEarnings.DoubleOvertimeHours ?? 0;

            PaidHolidayHours = PaidHolidayHours ?? aggregatedEarnings.PaidHolidayHours ?? 0;

            PTOHours = PTOHours ?? aggregatedEarnings.PTOHours ?? 0;

            SickHours = SickHours ?? aggregatedEarnings.SickHours ?? 0;

            Bonus = Bonus ?? aggregatedEarnings.Bonus ?? 0;

            Commission = Commission ?? aggregatedEarnings.Commission ?? 0;

            CashTips = CashTips ?? aggregatedEarnings.CashTips ?? 0;
            
            PaycheckTips = PaycheckTips ?? aggregatedEarnings.PaycheckTips ?? 0;
            
            Severance = Severance ?? aggregatedEarnings.Severance ?? 0;

            GroupTermLife = GroupTermLife ?? aggregatedEarnings.GroupTermLife ?? 0;

            OtherImputed = OtherImputed ?? aggregatedEarnings.OtherImputed ?? 0;

            Reimbursements = Reimbursements ?? aggregatedEarnings.Reimbursements ?? 0;

            foreach (var pair in HourlyEarningCodes)
            {
                // For a pair with null hours, the hours of every pair in the other instance with
                // the same CodeId are summed. Pairs that exist only in the other instance are not
                // added here.
                pair.Hours = pair.Hours ?? aggregatedEarnings.HourlyEarningCodes.Where(x => x.CodeId == pair.CodeId).Sum(x => x.Hours) ?? 0;
            }

            foreach (var pair in NonHourlyEarningCodes)
            {
                pair.Amount = pair.Amount ?? aggregatedEarnings.NonHourlyEarningCodes.Where(x => x.CodeId == pair.CodeId).Sum(x => x.Amount) ?? 0;
            }

            EmptyZeroValues();
        }

        /// <summary>
        /// Because the test is &gt; 0, negative totals are nulled as well as zeros.
        /// </summary>
        public void EmptyZeroValues()
        {
            RegularHours = RegularHours > 0 ? RegularHours : null;

            OvertimeHours = OvertimeHours > 0 ? OvertimeHours : null;

            DoubleOvertimeHours = DoubleOvertimeHours > 0 ? DoubleOvertimeHours : null;

            PaidHolidayHours = PaidHolidayHours > 0 ? PaidHolidayHours : null;

            PTOHours = PTOHours > 0 ? PTOHours : null;

            SickHours = SickHours > 0 ? SickHours : null;

            Bonus = Bonus > 0 ? Bonus : null;

            Commission = Commission > 0 ? Commission : null;

            CashTips = CashTips > 0 ? CashTips : null;
            
            PaycheckTips = PaycheckTips > 0 ? PaycheckTips : null;
            
            Severance = Severance > 0 ? Severance : null;

            GroupTermLife = GroupTermLife > 0 ? GroupTermLife : null;

            OtherImputed = OtherImputed > 0 ? OtherImputed : null;

            Reimbursements = Reimbursements > 0 ? Reimbursements : null;

            foreach (var pair in HourlyEarningCodes)
            {
                pair.Hours = pair.Hours > 0 ? pair.Hours : null;
            }

            foreach (var pair in NonHourlyEarningCodes)
            {
                pair.Amount = pair.Amount > 0 ? pair.Amount : null;
            }
        }

        /// <summary>
        /// Clears flat amounts and non-hourly code amounts to null, which removes them from
        /// GetOtherEarnings and from Deconstruct. Hour totals and reimbursements are left as they
        /// are.
        /// </summary>
        public void ZeroNonHourly()
        {
            Bonus = null;

            Commission = null;

            CashTips = null;

            PaycheckTips = null;

            Severance = null;

            GroupTermLife = null;

            OtherImputed = null;

            foreach (var pair in NonHourlyEarningCodes)
            {
                pair.Amount = null;
            }
        }

        /// <summary>
        /// Clears the reimbursement total and its description, which makes GetReimbursementItems
        /// return an empty list.
        /// </summary>
        public void ZeroReimbursement()
        {
            Reimbursements = null;

            ReimbursementDescription = null;
        }

        /// <summary>
        /// The salary and hourly item sets exclude each other. When IsSalaryRate is set, overtime,
        /// paid holiday, PTO, sick and custom hourly code hours produce no items. Other earnings
        /// and the reimbursement are emitted in both cases.
        /// </summary>
        public (List<CheckEarning>, List<CheckReimbursement>) Deconstruct()
        {
            var earnings = new List<CheckEarning>();

            var reimbursements = new List<CheckReimbursement>();

            if (IsSalaryRate)
            {
                earnings.AddRange(GetSalaryEarningItems());
            }
            else
            {
                earnings.AddRange(GetHourlyEarningItems());
            }

            earnings.AddRange(GetOtherEarningItems());

            reimbursements.AddRange(GetReimbursementItems());

            return (earnings, reimbursements);
        }

        /// <summary>
        /// Yields a single Salaried item carrying RegularHours as its hours, or nothing when either
        /// PayRate or PayFrequency is missing.
        /// </summary>
        private List<CheckEarning> GetSalaryEarningItems()
        {
            var items = new List<CheckEarning>();

            if (PayRate.HasValue)
            {
                if (PayFrequency.HasValue)
                {
                    items.Add(BuildEarningItem(CheckEarningType.Salaried, WageCalculator.CalculateSalaryGrossPay(PayRate.Value, 
                        PayFrequency.Value), RegularHours));
                }
            }
            
            return items;
        }

        /// <summary>
        /// Prices each hour total the same way GetRegularEarnings does, so the amounts match its
        /// per-hour totals except that BuildEarningItem rounds each item.
        /// </summary>
        private List<CheckEarning> GetHourlyEarningItems()
        {
            var items = new List<CheckEarning>();

            if (!PayRate.HasValue) return items;

            //Add types if they have a value greater than 0

            //Regular
            if (RegularHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Hourly, WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)RegularHours.Value), RegularHours));
            }
            
            //Overtime
            if (OvertimeHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Overtime, WageCalculator.CalculateHourlyGrossPay((PayRate.Value * 1.5m), (double)OvertimeHours.Value), OvertimeHours));
            }

            //DoubleOvertime
            if (DoubleOvertimeHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.DoubleOvertime, WageCalculator.CalculateHourlyGrossPay((PayRate.Value * 2m), (double)DoubleOvertimeHours.Value), DoubleOvertimeHours));
            }

            //PaidHoliday
            if (PaidHolidayHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.PaidHoliday, WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)PaidHolidayHours.Value), PaidHolidayHours));
            }

            //PTO
            if (PTOHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.PTO, WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)PTOHours.Value), PTOHours));
            }

            //Sick
            if (SickHours > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Sick, WageCalculator.CalculateHourlyGrossPay(PayRate.Value, (double)SickHours.Value), SickHours));
            }

            //CheckEarningCodes
            foreach (var hourly in HourlyEarningCodes.Where(x => x.EarningCode.Type != CheckEarningType.Salaried))
            {
                if (hourly.Hours > 0)
                {
                    items.Add(BuildEarningCodeItem(hourly.EarningCode, WageCalculator.CalculateHourlyGrossPay((PayRate.Value), (double)hourly.Hours.Value), (decimal)hourly.Hours.Value));
                }
            }

            return items;
        }

        /// <summary>
        /// Flat amounts are emitted as given, with no hours attached, so null or non-positive
        /// totals produce no item.
        /// </summary>
        private List<CheckEarning> GetOtherEarningItems()
        {
            var items = new List<CheckEarning>();

            //Bonus
            if (Bonus > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Bonus, Bonus.Value));
            }

            //Commission
            if (Commission > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Commission, Commission.Value));
            }

            //CashTips
            if (CashTips > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.CashTips, CashTips.Value));
            }

            //PaycheckTips
            if (PaycheckTips > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.PaycheckTips, PaycheckTips.Value));
            }

            //Severance
            if (Severance > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.Severance, Severance.Value));
            }

            //GroupLifeInsurance
            if (GroupTermLife > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.GroupTermLife, GroupTermLife.Value));
            }

            //Other Imputed
            if (OtherImputed > 0)
            {
                items.Add(BuildEarningItem(CheckEarningType.OtherImputed, OtherImputed.Value));
            }

            //CheckEarningCodes
            foreach (var nonHourly in NonHourlyEarningCodes)
            {
                if (nonHourly.Amount > 0)
                {
                    items.Add(BuildEarningCodeItem(nonHourly.EarningCode, nonHourly.Amount.Value));
                }
            }

            return items;
        }

        /// <summary>
        /// Returns at most one item, holding the whole reimbursement total.
        /// </summary>
        private List<CheckReimbursement> GetReimbursementItems()
        {
            var items = new List<CheckReimbursement>();

            if (Reimbursements > 0)
            {
                items.Add(BuildReimbursementItem(Reimbursements.Value));
            }

            return items;
        }

        /// <summary>
        /// Workplace must be set before this runs, because its Id and Name are read. Math.Round
        /// with two digits uses the default to-even rounding, so 10.125 becomes 10.12. A null
        /// amount becomes 0.
        /// </summary>
        private CheckEarning BuildEarningItem(CheckEarningType earningType, decimal? amount, decimal? hours = null)
        {
            return new CheckEarning
            {
                Workplace = Workplace.Id,
                Type = earningType,
                Amount = Math.Round(amount.GetValueOrDefault(), 2),
                Hours = hours,
                PayRate = PayRate,
                Description = $"{Workplace.Name} - {EnumUtils.GetEnumDescription<CheckEarningType>(earningType)}"
            };
        }

        /// <summary>
        /// Unlike BuildEarningItem, this sets EarningCode and leaves Type unset. The description
        /// uses the code's Name instead of the enum description.
        /// </summary>
        private CheckEarning BuildEarningCodeItem(CheckEarningCode earningCode, decimal? amount, decimal? hours = null)
        {
            return new CheckEarning
            {
                Workplace = Workplace.Id,
                EarningCode = earningCode.Id,
                Amount = Math.Round(amount.GetValueOrDefault(), 2),
                Hours = hours,
                PayRate = PayRate,
                Description = $"{Workplace.Name} - {earningCode.Name}"
            };
        }

        /// <summary>
        /// The amount is not rounded here. A blank or whitespace-only description falls back to
        /// "General Reimbursement".
        /// </summary>
        private CheckReimbursement BuildReimbursementItem(decimal amount)
        {
            return new CheckReimbursement
            {
                Amount = amount,
                Description = string.IsNullOrWhiteSpace(ReimbursementDescription) ? "General Reimbursement" : ReimbursementDescription
            };
        }
        #endregion
    }
}
