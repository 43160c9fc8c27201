/*
 * Gathers one employee's earnings for a pay period into a single editable record. It holds fixed
 * hour buckets, fixed amount buckets, per-code hours or amounts, and a reimbursement. The
 * constructors set the wage context, optionally take the rate and salary flag from the wage
 * details, and then call Build. Build sums incoming CheckEarning entries by type and by earning
 * code, then turns every non-positive value into null. GetRegularEarnings and GetOtherEarnings
 * price the buckets for the totals and error flags, Deconstruct turns the buckets back into
 * CheckEarning and CheckReimbursement entries, CombineEarnings merges a second record in, and the
 * Zero methods clear groups of buckets.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Consts.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.PayFrequency;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.Payroll.Wage.Employee;
using PRIVETEC.Shared.Responses.Check;

namespace PRIVETEC.Shared.Models.Check.Payroll;

/// <summary>
/// Build, CombineEarnings and EmptyZeroValues leave each bucket either positive or null, and
/// Deconstruct emits entries only for positive buckets, so null means nothing was entered.
/// </summary>
public class AggregatedEarning
{
    /// <summary>
    /// Backing field for IsSalaryRate, kept separate so that the setter can also fill in regular
    /// hours.
    /// </summary>
    private bool _isSalaryRate;

    public AggregatedEarning() { }

    /// <summary>
    /// Builds a record with no earnings. Build([]) leaves every bucket null except regular hours,
    /// which a salaried flag fills from PayFrequency.HoursInPayPeriod() and which are kept only if
    /// positive. It also adds one null-valued entry per earning code.
    /// </summary>
    public AggregatedEarning(EmployeeWageDetails wageDetails, List<CheckEarningCode> earningCodes, CheckPayFrequency payFrequency, WorkplaceDto? workplace = null, bool useWageDetails = true)
    {
        WageDetails = wageDetails;
        EarningCodes = earningCodes;
        PayFrequency = payFrequency;
        Workplace = workplace;

        // With useWageDetails false, PayRate stays null and IsSalaryRate stays false here.
        // GetRegularEarnings then returns 0, and Deconstruct emits only other earnings and
        // reimbursements until a rate is set.
        if (useWageDetails)
        {
            LoadWageInformation();
        }

        // Runs after the wage information, so a salaried flag already set lets Build fill the
        // default regular hours.
        Build([]);
    }

    /// <summary>
    /// Rebuilds a record from existing earnings. When useWageDetails is false, the caller's payRate
    /// is used as given, and the record counts as salaried if any earning reports IsSalaryType.
    /// </summary>
    public AggregatedEarning(EmployeeWageDetails wageDetails, List<CheckEarning> earnings, List<CheckEarningCode> earningCodes, CheckPayFrequency payFrequency, WorkplaceDto? workplace, decimal? payRate, bool useWageDetails)
    {
        WageDetails = wageDetails;
        EarningCodes = earningCodes;
        PayFrequency = payFrequency;
        Workplace = workplace;

        // When useWageDetails is true, the payRate argument is ignored and the rate comes from
        // WageDetails.
        if (useWageDetails)
        {
            LoadWageInformation();
        }
        else
        {
            PayRate = payRate;
            IsSalaryRate = earnings.Any(x => x.IsSalaryType);
        }

        Build(earnings);
    }

    /// <summary>
    /// A new identifier is generated for each instance, so two records built from the same earnings
    /// still differ by PublicId.
    /// </summary>
    public Guid PublicId { get; set; } = Guid.NewGuid();
    /// <summary>
    /// BuildEarningCodes fills this with one entry per earning code that IsEarningTypeHourly
    /// accepts; NonHourlyEarningCodes takes every other code.
    /// </summary>
    public List<EarningCodeEarning> HourlyEarningCodes { get; set; } = [];
    public List<EarningCodeEarning> NonHourlyEarningCodes { get; set; } = [];
    public CheckPayFrequency PayFrequency { get; set; }
    public List<CheckEarningCode> EarningCodes { get; set; }
    public EmployeeWageDetails WageDetails { get; set; }
    public WorkplaceDto? Workplace { get; set; }
    public decimal? PayRate { get; set; }
    public bool CanSet_NonHourly { get; set; }
    public bool CanSet_Shareholder { get; set; }
    public bool CanSet_Reimbursement { get; set; }

    public bool IsSalaryRate
    {
        get => _isSalaryRate;
        set
        {
            _isSalaryRate = value;
            // Setting true while regular hours are null or 0 fills them from PayFrequency, so
            // PayFrequency must already hold its value; the constructors assign it before
            // LoadWageInformation. Setting false never clears hours already filled.
            if (value && (RegularHours is null or 0)) RegularHours = PayFrequency.HoursInPayPeriod();
        }
    }

    /// <summary>
    /// These totals are recomputed from the buckets on every read and left out of JSON. For
    /// example, GrossEarnings 1000 plus Reimbursements 50 gives GrossPay 1050; with Reimbursements
    /// null, GrossPay equals GrossEarnings.
    /// </summary>
    [JsonIgnore]
    public decimal GrossPay => GrossEarnings + GrossReimbursements;
    [JsonIgnore]
    public decimal GrossEarnings => GetRegularEarnings() + GetOtherEarnings();
    [JsonIgnore]
    public decimal GrossReimbursements => Reimbursements ?? 0;

    /// <summary>
    /// Any positive pay without a workplace raises this flag, including a reimbursement alone. This
    /// matches Deconstruct, which emits nothing when Workplace is null.
    /// </summary>
    [JsonIgnore]
    public bool ShowWorkplaceError => GrossPay > 0 && Workplace is null;
    /// <summary>
    /// Looks only at the six fixed hour buckets; hours held on hourly earning codes do not raise
    /// this flag on their own.
    /// </summary>
    [JsonIgnore]
    public bool ShowPayRateError => (RegularHours > 0 || OvertimeHours > 0 || DoubleOvertimeHours > 0 || PaidHolidayHours > 0 || PTOHours > 0 || SickHours > 0) && PayRate is null;
    /// <summary>
    /// A salaried earning with a workplace and rate but no regular hours, as PayrollEmployeePaymentDto
    /// flags it; null and zero hours count alike.
    /// </summary>
    [JsonIgnore]
    public bool ShowSalaryError => Workplace != null && RegularHours is null or 0 && PayRate is not null &&
                                   IsSalaryRate;

    #region Earnings
    // REGULAR
    public decimal? RegularHours { get; set; }
    public decimal? OvertimeHours { get; set; }
    public decimal? DoubleOvertimeHours { get; set; }
    public decimal? PaidHolidayHours { get; set; }
    public decimal? PTOHours { get; set; }
    public decimal? SickHours { get; set; }

    // OTHER
    public decimal? NonHourlyRegular { get; set; }
    public decimal? Bonus { get; set; }
    public decimal? Commission { get; set; }
    public decimal? CashTips { get; set; }
    public decimal? PaycheckTips { get; set; }
    public decimal? Severance { get; set; }
    public decimal? GroupTermLife { get; set; }
    public decimal? OtherImputed { get; set; }
    public decimal? ShareholderBenefits { get; set; }
    public decimal? ShareholderHsa { get; set; }

    // REIMBURSEMENT
    public decimal? Reimbursements { get; set; }
    public string? ReimbursementDescription { get; set; }
    #endregion

    #region Helpers

    /// <summary>
    /// Takes the rate from WageDetails.AdjustedRate(). A null rate returns before the salary flag
    /// is touched, and a null WagePeriod also leaves the flag as it was, so a flag set earlier
    /// survives.
    /// </summary>
    public void LoadWageInformation()
    {
        if (WageDetails is null) return;

        PayRate = WageDetails.AdjustedRate();
        if (PayRate is null) return;
        if (WageDetails.WagePeriod is not null) IsSalaryRate = WageDetails.WagePeriod.Value.WageType() == WageType.Salary;
    }

    /// <summary>
    /// Prices the hour buckets and hourly earning codes. A salaried rate is treated as annual and
    /// divided by TimeConstants.HOURS_IN_WORK_YEAR to get an hourly figure; an hourly rate is used
    /// directly.
    /// </summary>
    public decimal GetRegularEarnings()
    {
        const int hoursPerYear = TimeConstants.HOURS_IN_WORK_YEAR;
        decimal amount = 0;

        // Without a rate nothing hourly can be priced, so the sum is 0 even when hours exist;
        // ShowPayRateError reports that case.
        if (PayRate is null) return 0;

        decimal? effectiveRate = IsSalaryRate ? PayRate / hoursPerYear : PayRate;

        // regular earnings
        if (IsSalaryRate && RegularHours > 0)
        {
            // Salaried regular pay counts only when regular hours are positive. An exempt employee
            // then gets the full per-period SalaryGross whatever the hour count, while a
            // non-exempt one is paid the derived hourly rate times the hours.
            amount += WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt ? WageCalculator.SalaryGross(PayRate, PayFrequency) : WageCalculator.HourlyGross(effectiveRate, RegularHours);
        }

        if (!IsSalaryRate)
        {
            amount += WageCalculator.HourlyGross(effectiveRate, RegularHours);
        }

        // overtime and holiday hours only for non exempt employees
        if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
        {
            // Overtime, double overtime and paid holiday hours use multipliers 1.5, 2 and 1.5, and
            // only for non-exempt status; for any other status they add nothing. For example, rate
            // 20 with 5 overtime hours goes to HourlyGross with 1.5.
            amount += WageCalculator.HourlyGross(effectiveRate, OvertimeHours, 1.5M);
            amount += WageCalculator.HourlyGross(effectiveRate, DoubleOvertimeHours, 2M);
            amount += WageCalculator.HourlyGross(effectiveRate, PaidHolidayHours, 1.5M);
        }

        // PTO and sick hours are paid at the plain effective rate for every exemption status.
        amount += WageCalculator.HourlyGross(effectiveRate, PTOHours);
        amount += WageCalculator.HourlyGross(effectiveRate, SickHours);

        
        // Every hourly earning code is priced by its type with the same multipliers, whatever the
        // exemption status, and Salaried codes use the hourly rate. Deconstruct instead pays
        // Salaried codes for an exempt employee at the full SalaryGross.
        foreach (var x in HourlyEarningCodes)
        {
            amount += x.EarningCode.Type switch
            {
                CheckEarningType.Hourly => WageCalculator.HourlyGross(effectiveRate, x.Hours),
                CheckEarningType.Salaried => WageCalculator.HourlyGross(effectiveRate, x.Hours),
                CheckEarningType.Overtime => WageCalculator.HourlyGross(effectiveRate, x.Hours, 1.5M),
                CheckEarningType.DoubleOvertime => WageCalculator.HourlyGross(effectiveRate, x.Hours, 2M),
                CheckEarningType.PaidHoliday => WageCalculator.HourlyGross(effectiveRate, x.Hours, 1.5M),
                _ => WageCalculator.HourlyGross(effectiveRate, x.Hours)
            };
        }

        return amount;
    }

    /// <summary>
    /// Sums the ten amount buckets and every non-hourly code amount, treating null as 0.
    /// Reimbursements stay out here and are added only in GrossPay.
    /// </summary>
    public decimal GetOtherEarnings()
    {
        decimal? amount = 0;

        amount += NonHourlyRegular ?? 0;
        amount += Bonus ?? 0;
        amount += Commission ?? 0;
        amount += CashTips ?? 0;
        amount += PaycheckTips ?? 0;
        amount += Severance ?? 0;
        amount += GroupTermLife ?? 0;
        amount += OtherImputed ?? 0;
        amount += ShareholderBenefits ?? 0;
        amount += ShareholderHsa ?? 0;

        foreach (var x in NonHourlyEarningCodes)
        {
            amount += x.Amount ?? 0;
        }

        return amount ?? 0;
    }

    /// <summary>
    /// Order matters here. The salary flag is set before regular hours are summed, and the sum then
    /// overwrites what the IsSalaryRate setter filled, so the fallback below fills default hours
    /// again. EmptyZeroValues runs last, so zero sums end up as null.
    /// </summary>
    public void Build(List<CheckEarning> earnings)
    {
        if (earnings.Any(x => x.IsSalaryType)) IsSalaryRate = true;

        // Hourly and Salaried earnings share the regular bucket. LINQ Sum over decimal? skips
        // nulls and returns 0 for no matches. For example, Hourly 30 h, Salaried 10 h and an
        // Hourly entry with null hours give 40.
        RegularHours = earnings.Where(x => x.Type is CheckEarningType.Hourly or CheckEarningType.Salaried).Sum(e => e.Hours);

        // A salaried record with no regular hours gets a full pay period's hours, so
        // GetRegularEarnings does not skip the salary line.
        if (RegularHours is null or 0 && IsSalaryRate) RegularHours = PayFrequency.HoursInPayPeriod();

        OvertimeHours = earnings.Where(x => x.Type == CheckEarningType.Overtime).Sum(e => e.Hours);
        DoubleOvertimeHours = earnings.Where(x => x.Type == CheckEarningType.DoubleOvertime).Sum(e => e.Hours);
        PaidHolidayHours = earnings.Where(x => x.Type == CheckEarningType.PaidHoliday).Sum(e => e.Hours);
        PTOHours = earnings.Where(x => x.Type == CheckEarningType.PTO).Sum(e => e.Hours);
        SickHours = earnings.Where(x => x.Type == CheckEarningType.Sick).Sum(e => e.Hours);

        // Each amount bucket sums Amount over earnings of exactly that type. Earnings whose type
        // matches no bucket reach the record only through their earning code in BuildEarningCodes.
        NonHourlyRegular = earnings.Where(x => x.Type == CheckEarningType.NonHourlyRegular).Sum(e => e.Amount);
        Bonus = earnings.Where(x => x.Type == CheckEarningType.Bonus).Sum(e => e.Amount);
        Commission = earnings.Where(x => x.Type == CheckEarningType.Commission).Sum(e => e.Amount);
        CashTips = earnings.Where(x => x.Type == CheckEarningType.CashTips).Sum(e => e.Amount);
        PaycheckTips = earnings.Where(x => x.Type == CheckEarningType.PaycheckTips).Sum(e => e.Amount);
        Severance = earnings.Where(x => x.Type == CheckEarningType.Severance).Sum(e => e.Amount);
        GroupTermLife = earnings.Where(x => x.Type == CheckEarningType.GroupTermLife).Sum(e => e.Amount);
        OtherImputed = earnings.Where(x => x.Type == CheckEarningType.OtherImputed).Sum(e => e.Amount);
        ShareholderBenefits = earnings.Where(x => x.Type == CheckEarningType.ShareholderBenefits).Sum(e => e.Amount);
        ShareholderHsa = earnings.Where(x => x.Type == CheckEarningType.ShareholderHsa).Sum(e => e.Amount);

        // Appends to the code lists without clearing them, so a second Build call on the same
        // instance would add a second entry per code. Reimbursements and their description are not
        // set from earnings and keep whatever value they had.
        BuildEarningCodes(earnings);

        EmptyZeroValues();
    }

    /// <summary>
    /// Walks EarningCodes rather than the earnings, so every configured code gets one entry even
    /// with no matching earnings. Earnings whose code is not in EarningCodes are not counted in any
    /// code entry.
    /// </summary>
    public void BuildEarningCodes(List<CheckEarning> earnings)
    {
        foreach (var earningCode in EarningCodes)
        {
            if (earningCode.Type.IsEarningTypeHourly())
            {
                decimal? earningCodeHours = earnings.Where(x => x.EarningCode == earningCode.Id).Sum(x => x.Hours);
                // A code's value is the sum of Hours (or Amount) over earnings pointing at its Id,
                // and non-positive totals become null right away. For example, 3 and 4.5 hours on
                // one hourly code give 7.5.
                earningCodeHours = earningCodeHours > 0 ? earningCodeHours : null;

                var code = EarningCodeEarning.Hourly(earningCode, earningCodeHours);
                HourlyEarningCodes.Add(code);
            }
            else
            {
                decimal? amount = earnings.Where(x => x.EarningCode == earningCode.Id).Sum(x => x.Amount);
                amount = amount > 0 ? amount : null;
                
                var code = EarningCodeEarning.NonHourly(earningCode, amount);
                NonHourlyEarningCodes.Add(code);
            }
        }
    }

    /// <summary>
    /// Turns every zero or negative value into null, so -5 and 0 become null while 2.5 stays. A
    /// null stays null because a lifted comparison with null is false.
    /// </summary>
    public void EmptyZeroValues()
    {
        RegularHours = RegularHours > 0 ? RegularHours : null;
        OvertimeHours = OvertimeHours > 0 ? OvertimeHours : null;
        DoubleOvertimeHours = DoubleOvertimeHours > 0 ? DoubleOvertimeHours : null;
        PaidHolidayHours = PaidHolidayHours > 0 ? PaidHolidayHours : null;
        PTOHours = PTOHours > 0 ? PTOHours : null;
        SickHours = SickHours > 0 ? SickHours : null;

        NonHourlyRegular = NonHourlyRegular > 0 ? NonHourlyRegular : null;
        Bonus = Bonus > 0 ? Bonus : null;
        Commission = Commission > 0 ? Commission : null;
        CashTips = CashTips > 0 ? CashTips : null;
        PaycheckTips = PaycheckTips > 0 ? PaycheckTips : null;
        Severance = Severance > 0 ? Severance : null;
        GroupTermLife = GroupTermLife > 0 ? GroupTermLife : null;
        OtherImputed = OtherImputed > 0 ? OtherImputed : null;
        ShareholderBenefits = ShareholderBenefits > 0 ? ShareholderBenefits : null;
        ShareholderHsa = ShareholderHsa > 0 ? ShareholderHsa : null;
        Reimbursements = Reimbursements > 0 ? Reimbursements : null;
        
        foreach (var x in HourlyEarningCodes) x.Hours = x.Hours > 0 ? x.Hours : null;
        foreach (var x in NonHourlyEarningCodes) x.Amount = x.Amount > 0 ? x.Amount : null;
    }

    /// <summary>
    /// Adds another record's buckets into this one, treating null as 0, then clears non-positive
    /// results. Pay rate, salary flag, workplace and reimbursement description are not merged, so
    /// this record's own values stay.
    /// </summary>
    public void CombineEarnings(AggregatedEarning aggregatedEarnings)
    {
        RegularHours = (RegularHours ?? 0) + (aggregatedEarnings.RegularHours ?? 0);
        OvertimeHours = (OvertimeHours ?? 0) + (aggregatedEarnings.OvertimeHours ?? 0);
        DoubleOvertimeHours = (DoubleOvertimeHours ?? 0) + (aggregatedEarnings.DoubleOvertimeHours ?? 0);
        PaidHolidayHours = (PaidHolidayHours ?? 0) + (aggregatedEarnings.PaidHolidayHours ?? 0);
        PTOHours = (PTOHours ?? 0) + (aggregatedEarnings.PTOHours ?? 0);
        SickHours = (SickHours ?? 0) + (aggregatedEarnings.SickHours ?? 0);

        NonHourlyRegular = (NonHourlyRegular ?? 0) + (aggregatedEarnings.NonHourlyRegular ?? 0);
        Bonus = (Bonus ?? 0) + (aggregatedEarnings.Bonus ?? 0);
        Commission = (Commission ?? 0) + (aggregatedEarnings.Commission ?? 0);
        CashTips = (CashTips ?? 0) + (aggregatedEarnings.CashTips ?? 0);
        PaycheckTips = (PaycheckTips ?? 0) + (aggregatedEarnings.PaycheckTips ?? 0);
        Severance = (Severance ?? 0) + (aggregatedEarnings.Severance ?? 0);
        GroupTermLife = (GroupTermLife ?? 0) + (aggregatedEarnings.GroupTermLife ?? 0);
        OtherImputed = (OtherImputed ?? 0) + (aggregatedEarnings.OtherImputed ?? 0);

        ShareholderBenefits = (ShareholderBenefits ?? 0) + (aggregatedEarnings.ShareholderBenefits ?? 0);
        ShareholderHsa = (ShareholderHsa ?? 0) + (aggregatedEarnings.ShareholderHsa ?? 0);
        Reimbursements = (Reimbursements ?? 0) + (aggregatedEarnings.Reimbursements ?? 0);
        
        // Each code adds the other record's total to its own value. A code missing from both
        // records sums to 0, which EmptyZeroValues then turns back to null.
        foreach (var pair in HourlyEarningCodes) pair.Hours = (pair.Hours ?? 0) + (aggregatedEarnings.HourlyEarningCodes.Where(x => x.CodeId == pair.CodeId).Sum(x => x.Hours) ?? 0);
        // Only codes present in this record's lists are merged; an entry that exists only in the
        // other record is dropped. For example, with A at 2 hours here and A at 3 and B at 4
        // there, A ends at 5 and B is not added.
        foreach (var pair in NonHourlyEarningCodes) pair.Amount = (pair.Amount ?? 0) + (aggregatedEarnings.NonHourlyEarningCodes.Where(x => x.CodeId == pair.CodeId).Sum(x => x.Amount) ?? 0);

        EmptyZeroValues();
    }

    /// <summary>
    /// Clears every hour bucket and every hourly code's hours, leaving PayRate and the salary flag.
    /// Setting IsSalaryRate to true again afterwards would refill regular hours from the pay
    /// frequency.
    /// </summary>
    public void ZeroHourly()
    {
        RegularHours = null;
        OvertimeHours = null;
        DoubleOvertimeHours = null;
        PaidHolidayHours = null;
        PTOHours = null;
        SickHours = null;

        foreach (var x in HourlyEarningCodes) x.Hours = null;
    }

    /// <summary>
    /// Clears the plain amount buckets and code amounts. Shareholder buckets are left for
    /// ZeroShareholder and reimbursements for ZeroReimbursement, so each group can be cleared on
    /// its own.
    /// </summary>
    public void ZeroNonHourly()
    {
        NonHourlyRegular = null;
        Bonus = null;
        Commission = null;
        CashTips = null;
        PaycheckTips = null;
        Severance = null;
        GroupTermLife = null;
        OtherImputed = null;

        foreach (var x in NonHourlyEarningCodes) x.Amount = null;
    }

    public void ZeroReimbursement()
    {
        Reimbursements = null;
        ReimbursementDescription = null;
    }


    public void ZeroShareholder()
    {
        ShareholderBenefits = null;
        ShareholderHsa = null;
    }
    #endregion

    #region Build

    /// <summary>
    /// Nothing is emitted without a workplace. Without a rate, only other earnings and
    /// reimbursements are emitted, since hour buckets cannot be priced. IsSalaryRate picks exactly
    /// one of the two hour paths, and each path emits only the hourly codes its own filter allows.
    /// </summary>
    public (List<CheckEarning> Earnings, List<CheckReimbursement> Reimbursements) Deconstruct()
    {
        var earnings = new List<CheckEarning>();
        var reimbursements = new List<CheckReimbursement>();

        if (Workplace is not null)
        {
            if (PayRate is not null)
            {
                if (IsSalaryRate)
                {
                    earnings.AddRange(GetSalaryEarningItems());
                }
                else
                {
                    earnings.AddRange(GetHourlyEarningItems());
                }
            }

            earnings.AddRange(GetOtherEarningItems());
            reimbursements.AddRange(GetReimbursementItems());
        }

        return (earnings, reimbursements);
    }

    /// <summary>
    /// On the salary path, the annual rate is divided by TimeConstants.HOURS_IN_WORK_YEAR for every
    /// hour-priced item. Only hourly codes of type Salaried are emitted here, so other hourly codes
    /// produce no entries on this path.
    /// </summary>
    private List<CheckEarning> GetSalaryEarningItems()
    {
        const decimal hoursPerYear = TimeConstants.HOURS_IN_WORK_YEAR;
        var earningItems = new List<CheckEarning>();

        if (PayRate is not null)
        {
            // A non-exempt salaried employee is emitted as Hourly, Overtime, DoubleOvertime and
            // PaidHoliday items. These use the derived rate with multipliers 1, 1.5, 2 and 1.5,
            // and each appears only when its hours are positive.
            if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
            {
                if (RegularHours > 0)
                {
                    earningItems.Add(BuildEarningItem(CheckEarningType.Hourly, WageCalculator.HourlyGross(PayRate / hoursPerYear, RegularHours), RegularHours));
                }
                if (OvertimeHours > 0)
                {
                    earningItems.Add(BuildEarningItem(CheckEarningType.Overtime, WageCalculator.HourlyGross(PayRate / hoursPerYear, OvertimeHours, 1.5M), OvertimeHours));
                }
                if (DoubleOvertimeHours > 0)
                {
                    earningItems.Add(BuildEarningItem(CheckEarningType.DoubleOvertime, WageCalculator.HourlyGross(PayRate / hoursPerYear, DoubleOvertimeHours, 2M), DoubleOvertimeHours));
                }
                if (PaidHolidayHours > 0)
                {
                    earningItems.Add(BuildEarningItem(CheckEarningType.PaidHoliday, WageCalculator.HourlyGross(PayRate / hoursPerYear, PaidHolidayHours, 1.5M), PaidHolidayHours));
                }
            }
            else if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt)
            {
                // An exempt employee gets one Salaried item with the per-period SalaryGross, even
                // if RegularHours is null, and no overtime items. A status that is neither value
                // emits no regular item at all.
                earningItems.Add(BuildEarningItem(CheckEarningType.Salaried, WageCalculator.SalaryGross(PayRate, PayFrequency), RegularHours));
            }

            if (PTOHours > 0)
            {
                earningItems.Add(BuildEarningItem(CheckEarningType.PTO, WageCalculator.HourlyGross(PayRate / hoursPerYear, PTOHours), PTOHours));
            }

            if (SickHours > 0)
            {
                earningItems.Add(BuildEarningItem(CheckEarningType.Sick, WageCalculator.HourlyGross(PayRate / hoursPerYear, SickHours), SickHours));
            }

            // For exempt status, each Salaried code with hours adds a further full SalaryGross
            // item alongside the one above.
            foreach (var pair in HourlyEarningCodes.Where(x => x.EarningCode.Type == CheckEarningType.Salaried && x.Hours > 0))
            {
                if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
                {
                    earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.HourlyGross(PayRate / hoursPerYear, pair.Hours), pair.Hours));
                }
                else if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt)
                {
                    earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.SalaryGross(PayRate, PayFrequency), pair.Hours));
                }
            }
        }

        return earningItems;
    }

    /// <summary>
    /// On the hourly path, the rate is used directly. Regular, PTO and sick hours are emitted for
    /// every status, while overtime, double overtime and paid holiday buckets are emitted only for
    /// non-exempt.
    /// </summary>
    private List<CheckEarning> GetHourlyEarningItems()
    {
        var earningItems = new List<CheckEarning>();

        if (PayRate is null) return earningItems;
        if (RegularHours > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.Hourly, WageCalculator.HourlyGross(PayRate, RegularHours), RegularHours));
        }

        if (WageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
        {
            if (OvertimeHours > 0)
            {
                earningItems.Add(BuildEarningItem(CheckEarningType.Overtime, WageCalculator.HourlyGross(PayRate, OvertimeHours, 1.5M), OvertimeHours));
            }
            if (DoubleOvertimeHours > 0)
            {
                earningItems.Add(BuildEarningItem(CheckEarningType.DoubleOvertime, WageCalculator.HourlyGross(PayRate, DoubleOvertimeHours, 2M), DoubleOvertimeHours));
            }
            if (PaidHolidayHours > 0)
            {
                earningItems.Add(BuildEarningItem(CheckEarningType.PaidHoliday, WageCalculator.HourlyGross(PayRate, PaidHolidayHours, 1.5M), PaidHolidayHours));
            }
        }

        if (PTOHours > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.PTO, WageCalculator.HourlyGross(PayRate, PTOHours), PTOHours));
        }

        if (SickHours > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.Sick, WageCalculator.HourlyGross(PayRate, SickHours), SickHours));
        }

        // Every non-Salaried hourly code with hours is emitted regardless of exemption status,
        // with multipliers 1.5 for Overtime and PaidHoliday, 2 for DoubleOvertime, and 1
        // otherwise. For example, an Overtime code with 4 hours at rate 25 goes to HourlyGross
        // with 1.5.
        foreach (var pair in HourlyEarningCodes.Where(x => x.EarningCode.Type is not CheckEarningType.Salaried && x.Hours > 0))
        {
            if (pair.EarningCode.Type == CheckEarningType.Overtime)
            {
                earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.HourlyGross(PayRate, pair.Hours, 1.5M), pair.Hours));
            }
            else if (pair.EarningCode.Type == CheckEarningType.DoubleOvertime)
            {
                earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.HourlyGross(PayRate, pair.Hours, 2M), pair.Hours));
            }
            else if (pair.EarningCode.Type == CheckEarningType.PaidHoliday)
            {
                earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.HourlyGross(PayRate, pair.Hours, 1.5M), pair.Hours));
            }
            else
            {
                earningItems.Add(BuildEarningCodeItem(pair.EarningCode, WageCalculator.HourlyGross(PayRate, pair.Hours), pair.Hours));
            }
        }

        return earningItems;
    }

    /// <summary>
    /// Emits one item per positive amount bucket in this fixed order, then one per positive
    /// non-hourly code; none of these carry hours.
    /// </summary>
    private List<CheckEarning> GetOtherEarningItems()
    {
        var earningItems = new List<CheckEarning>();

        if (NonHourlyRegular > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.NonHourlyRegular, NonHourlyRegular));
        }
        if (Bonus > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.Bonus, Bonus));
        }
        if (Commission > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.Commission, Commission));
        }
        if (CashTips > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.CashTips, CashTips));
        }
        if (PaycheckTips > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.PaycheckTips, PaycheckTips));
        }
        if (Severance > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.Severance, Severance));
        }
        if (GroupTermLife > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.GroupTermLife, GroupTermLife));
        }
        if (OtherImputed > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.OtherImputed, OtherImputed));
        }
        if (ShareholderBenefits > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.ShareholderBenefits, ShareholderBenefits));
        }
        if (ShareholderHsa > 0)
        {
            earningItems.Add(BuildEarningItem(CheckEarningType.ShareholderHsa, ShareholderHsa));
        }

        foreach (var pair in NonHourlyEarningCodes.Where(pair => pair.Amount > 0))
        {
            earningItems.Add(BuildEarningCodeItem(pair.EarningCode, pair.Amount));
        }

        return earningItems;
    }

    /// <summary>
    /// Yields at most one reimbursement item, and only for a positive total.
    /// </summary>
    private List<CheckReimbursement> GetReimbursementItems()
    {
        var reimbursementItems = new List<CheckReimbursement>();

        if (Reimbursements > 0)
        {
            reimbursementItems.Add(BuildReimbursementItem(Reimbursements));
        }

        return reimbursementItems;
    }

    /// <summary>
    /// Every item carries the workplace id and the record's PayRate, and a null amount becomes 0.
    /// Amounts are rounded to two places with Math.Round's default to-even midpoint rule, so
    /// 123.455 becomes 123.46 and 123.445 becomes 123.44.
    /// </summary>
    private CheckEarning BuildEarningItem(CheckEarningType earningType, decimal? amount, decimal? hours = null)
    {
        return new CheckEarning
        {
            Workplace = Workplace?.CheckWorkplaceId,
            PayRate = PayRate,
            Type = earningType,
            Hours = hours,
            Amount = Math.Round(amount ?? 0, 2),
            Description = Workplace?.Name + " - " + earningType.Description(),
        };
    }

    /// <summary>
    /// Identifies the earning by the code's Id and takes its description from the code's Name; Type
    /// is left unset, unlike BuildEarningItem.
    /// </summary>
    private CheckEarning BuildEarningCodeItem(CheckEarningCode? earningCode, decimal? amount, decimal? hours = null)
    {
        return new CheckEarning
        {
            Workplace = Workplace?.CheckWorkplaceId,
            EarningCode = earningCode?.Id,
            PayRate = PayRate,
            Hours = hours,
            Amount = Math.Round(amount ?? 0, 2),
            Description = Workplace?.Name + " - " + earningCode?.Name,
        };
    }

    /// <summary>
    /// Unlike earnings, the amount is passed on without rounding. A null, empty or whitespace
    /// description falls back to "General Reimbursement".
    /// </summary>
    private CheckReimbursement BuildReimbursementItem(decimal? amount)
    {
        return new CheckReimbursement
        {
            Amount = amount,
            Description = string.IsNullOrWhiteSpace(ReimbursementDescription) ? "General Reimbursement" : ReimbursementDescription
        };
    }
    #endregion

    /// <summary>
    /// Overwrites only regular, overtime and double overtime hours, setting non-positive values to
    /// null. Paid holiday, PTO and sick hours and code hours keep their values.
    /// </summary>
    public void LoadEarningHours(EarningsHoursRecord earningsHours)
    {
        RegularHours = earningsHours.RegularHours > 0 ? earningsHours.RegularHours : null;
        OvertimeHours = earningsHours.OvertimeHours > 0 ? earningsHours.OvertimeHours : null;
        DoubleOvertimeHours = earningsHours.DoubleOvertimeHours > 0 ? earningsHours.DoubleOvertimeHours : null;
    }
}
