/*
 * Computes gross earnings for a payroll employee payment and builds the CheckEarning line items
 * that describe it. RegularEarningsGross and NonRegularEarningsGross return totals, while Earnings
 * combines a salaried or hourly item list (chosen by IsSalaryRate) with a non-hourly item list.
 * For salaried payments, an hourly rate is derived as PayRate / 2080 and used for overtime,
 * holiday, PTO, sick and earning-code hours. AddEarningCodeEarning and LoadEarningHours write to
 * the earning-code lists and hour fields that these calculations read later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Responses.Check;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;

namespace PRIVETEC.Shared.Payroll.Payroll;

/// <summary>
/// Extension methods that read and update a PayrollEmployeePaymentDto; the only state they share is
/// the DTO itself.
/// </summary>
public static class PayrollEmployeePaymentDtoExtensions
{
    /// <summary>
    /// Adds up hour-based gross pay with the same multipliers the item builders use (1.5 for
    /// overtime and holiday, 2 for double overtime), so it can be checked against the items
    /// Earnings builds. For example, a salaried PayRate of 52000 gives hourly 25, and 4 overtime
    /// hours are passed to HourlyGross as (25, 4, 1.5).
    /// </summary>
    public static decimal RegularEarningsGross(this PayrollEmployeePaymentDto payment)
    {
        var cut = 2080;

        // Without a rate nothing can be priced, so the total is zero even when hours are present.
        if (payment.PayRate is null)
            return decimal.Zero;

        var earningsTotal = decimal.Zero;

        var hourly = payment.IsSalaryRate
            ? payment.PayRate / cut
            : payment.PayRate;

        // A salaried payment gets its salary gross only when regular hours are positive; null
        // RegularHours makes this lifted comparison false.
        if (payment.IsSalaryRate && payment.RegularHours > decimal.Zero)
            earningsTotal += WageCalculator.SalaryGross(payment.PayRate, payment.Frequency);

        if (!payment.IsSalaryRate)
            earningsTotal += WageCalculator.HourlyGross(hourly, payment.RegularHours, 1);

        // Overtime, double overtime and paid holiday count only for non-exempt employees, while
        // PTO and sick hours below are added for everyone.
        if (payment.FlsaOvertimeExemptionStatus is FlsaOvertimeExemptionStatus.NonExempt)
        {
            earningsTotal += WageCalculator.HourlyGross(hourly, payment.OvertimeHours, 1.5M);
            earningsTotal += WageCalculator.HourlyGross(hourly, payment.DoubleOvertimeHours, 2);
            earningsTotal += WageCalculator.HourlyGross(hourly, payment.PaidHolidayHours, 1.5M);
        }
        earningsTotal += WageCalculator.HourlyGross(hourly, payment.PtoHours, 1);

        earningsTotal += WageCalculator.HourlyGross(hourly, payment.SickHours, 1);

        // Unlike the item builders, this loop walks every entry with no check for a positive value
        // or an allowed code. Hourly and Salaried types use the same multiplier of 1 as the
        // default arm.
        foreach (var earning in payment.HourlyEarningCodeEarnings)
            earningsTotal += earning.EarningCode.Type switch
            {
                CheckEarningType.Hourly => WageCalculator.HourlyGross(hourly, earning.Value, 1),
                CheckEarningType.Salaried => WageCalculator.HourlyGross(hourly, earning.Value, 1),
                CheckEarningType.Overtime => WageCalculator.HourlyGross(hourly, earning.Value, 1.5M),
                CheckEarningType.DoubleOvertime => WageCalculator.HourlyGross(hourly, earning.Value, 2),
                CheckEarningType.PaidHoliday => WageCalculator.HourlyGross(hourly, earning.Value, 1.5M),
                _ => WageCalculator.HourlyGross(hourly, earning.Value, 1)
            };

        return earningsTotal;
    }

    /// <summary>
    /// Adds the fixed-amount fields plus every non-hourly earning-code value, with each null
    /// counted as 0. Unlike NonHourlyEarnings, it does not skip values that are zero or negative.
    /// </summary>
    public static decimal NonRegularEarningsGross(this PayrollEmployeePaymentDto payment) => (payment.NonHourlyRegular ?? 0)
        + (payment.Bonus ?? 0)
        + (payment.Commission ?? 0)
        + (payment.CashTips ?? 0)
        + (payment.PaycheckTips ?? 0)
        + (payment.Severance ?? 0)
        + (payment.GroupTermLife ?? 0)
        + (payment.OtherImputed ?? 0)
        + (payment.ShareholderBenefits ?? 0)
        + (payment.ShareholderHsa ?? 0)
        + payment.NonHourlyEarningCodeEarnings.Sum(x => x.Value ?? 0);

    /// <summary>
    /// Creates an earning tied to this payment by PublicId and files it according to the code's
    /// allowed checks. If both checks pass, the same instance goes into both lists; if neither
    /// passes, it goes into no list but is still returned.
    /// </summary>
    public static EarningCodeEarningDto AddEarningCodeEarning(
        this PayrollEmployeePaymentDto employeePayment,
        EarningCodeDto earningCode)
    {
        var newEarningCodeEarning = new EarningCodeEarningDto
        {
            EmployeePaymentPId = employeePayment.PublicId,
            EarningCode = earningCode
        };

        if (newEarningCodeEarning.EarningCode.AllowedHourlyEarningCode())
            employeePayment.HourlyEarningCodeEarnings.Add(newEarningCodeEarning);

        if (newEarningCodeEarning.EarningCode.AllowedNonHourlyEarningCode())
            employeePayment.NonHourlyEarningCodeEarnings.Add(newEarningCodeEarning);

        return newEarningCodeEarning;
    }

    /// <summary>
    /// Copies timekeeping hours into the payment. Zero or negative values become null, so the "&gt;
    /// 0" checks elsewhere skip them. Other hour fields such as PTO and sick are left as they were.
    /// </summary>
    public static void LoadEarningHours(this PayrollEmployeePaymentDto employeePayment, EarningsHoursRecord earningsHours)
    {
        // Math.Round with no mode rounds half to even to three decimals, so 1.2345 becomes 1.234.
        employeePayment.RegularHours = earningsHours.RegularHours <= 0
            ? (decimal?)null
            : Math.Round(earningsHours.RegularHours.Normalize(), 3);

        employeePayment.OvertimeHours = earningsHours.OvertimeHours <= 0
            ? (decimal?)null
            : Math.Round(earningsHours.OvertimeHours.Normalize(), 3);

        employeePayment.DoubleOvertimeHours = earningsHours.DoubleOvertimeHours <= 0
            ? (decimal?)null
            : Math.Round(earningsHours.DoubleOvertimeHours.Normalize(), 3);
    }

    /// <summary>
    /// Returns rate-based items first, followed by fixed-amount and non-hourly code items.
    /// </summary>
    public static List<CheckEarning> Earnings(this PayrollEmployeePaymentDto employeePayment)
    {
        var earnings = new List<CheckEarning>();

        // Every item builder dereferences Workplace for its id and name, so a missing workplace
        // produces an empty list instead of an exception.
        if (employeePayment.Workplace == null)
            return earnings;

        earnings.AddRange(NonHourlyEarnings(employeePayment));

        // Non-hourly amounts do not depend on a rate and are kept, but salary and hourly items
        // need PayRate.
        if (employeePayment.PayRate == null)
            return earnings;

        // Inserting at index 0 puts the salary or hourly items ahead of the non-hourly ones added
        // above.
        earnings.InsertRange(0, employeePayment.IsSalaryRate
            ? employeePayment.SalaryEarnings()
            : HourlyEarnings(employeePayment));

        return earnings;
    }

    /// <summary>
    /// Builds items for a salaried rate. Non-exempt employees are paid by the hour at PayRate /
    /// 2080, while exempt employees get one Salaried item from SalaryGross. An exemption status
    /// that is neither value yields only PTO, sick and code items.
    /// </summary>
    private static List<CheckEarning> SalaryEarnings(this PayrollEmployeePaymentDto employeePayment)
    {
        var cut = 2080;

        var earnings = new List<CheckEarning>();

        if (employeePayment.PayRate == null)
            return earnings;

        if (employeePayment.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
        {
            // Each item records the salaried PayRate, not the derived hourly rate. For example,
            // 52000 with 40 regular hours passes (25, 40, 1) to HourlyGross.
            if (employeePayment.RegularHours > decimal.Zero)
                earnings.Add(BuildEarningItem(
                    employeePayment.Workplace,
                    CheckEarningType.Hourly,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.RegularHours, decimal.One),
                    employeePayment.RegularHours));

            if (employeePayment.OvertimeHours > decimal.Zero)
                earnings.Add(BuildEarningItem(
                    employeePayment.Workplace,
                    CheckEarningType.Overtime,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.OvertimeHours, 1.5M),
                    employeePayment.OvertimeHours));

            if (employeePayment.DoubleOvertimeHours > decimal.Zero)
                earnings.Add(BuildEarningItem(
                    employeePayment.Workplace,
                    CheckEarningType.DoubleOvertime,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.DoubleOvertimeHours, 2),
                    employeePayment.DoubleOvertimeHours));

            if (employeePayment.PaidHolidayHours > decimal.Zero)
                earnings.Add(BuildEarningItem(
                    employeePayment.Workplace,
                    CheckEarningType.PaidHoliday,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.PaidHolidayHours, 1.5M),
                    employeePayment.PaidHolidayHours));
        }
        else if (employeePayment.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt)
        {
            // This item is added even when RegularHours is null or zero; its Hours field simply
            // carries that value.
            earnings.Add(BuildEarningItem(
                    employeePayment.Workplace,
                    CheckEarningType.Salaried,
                    employeePayment.PayRate,
                    WageCalculator.SalaryGross(employeePayment.PayRate, employeePayment.Frequency),
                    employeePayment.RegularHours));
        }

        if (employeePayment.PtoHours > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.PTO,
                employeePayment.PayRate,
                WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.PtoHours, decimal.One),
                employeePayment.PtoHours));

        if (employeePayment.SickHours > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.Sick,
                employeePayment.PayRate,
                WageCalculator.HourlyGross(employeePayment.PayRate / cut, employeePayment.SickHours, decimal.One),
                employeePayment.SickHours));

        // Only codes with a positive value that still pass the allowed-hourly check become items;
        // the value is treated as hours.
        foreach (var earningCodeEarning in employeePayment.HourlyEarningCodeEarnings.Where(
            x => x.Value > decimal.Zero && x.EarningCode.AllowedHourlyEarningCode()))
        {
            var hourly = employeePayment.PayRate / cut;
            var value = earningCodeEarning.EarningCode.Type switch
            {
                CheckEarningType.Hourly => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 1),
                CheckEarningType.Salaried => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 1),
                CheckEarningType.Overtime => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 1.5M),
                CheckEarningType.DoubleOvertime => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 2),
                CheckEarningType.PaidHoliday => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 1.5M),
                _ => WageCalculator.HourlyGross(hourly, earningCodeEarning.Value, 1)
            };

            earnings.Add(BuildEarningCodeItem(
                employeePayment.Workplace,
                earningCodeEarning.EarningCode,
                employeePayment.PayRate,
                value,
                earningCodeEarning.Value));
        }

        return earnings;
    }

    /// <summary>
    /// Builds items for an hourly rate, using PayRate directly as the per-hour rate. Overtime,
    /// double overtime and holiday items are built only for non-exempt employees.
    /// </summary>
    private static List<CheckEarning> HourlyEarnings(PayrollEmployeePaymentDto employeePayment)
    {
        var earnings = new List<CheckEarning>();

        if (employeePayment.PayRate == null)
            return earnings;

        // A null or non-positive hour field makes the lifted comparison false, so no item is
        // created for it.
        if (employeePayment.RegularHours > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.Hourly,
                employeePayment.PayRate,
                WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.RegularHours, 1),
                employeePayment.RegularHours));

        if (employeePayment.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt)
        {
            if (employeePayment.OvertimeHours > decimal.Zero)
                earnings.Add(BuildEarningItem(employeePayment.Workplace,
                    CheckEarningType.Overtime,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.OvertimeHours, 1.5M),
                    employeePayment.OvertimeHours));

            if (employeePayment.DoubleOvertimeHours > decimal.Zero)
                earnings.Add(BuildEarningItem(employeePayment.Workplace,
                    CheckEarningType.DoubleOvertime,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.DoubleOvertimeHours, 2),
                    employeePayment.DoubleOvertimeHours));

            if (employeePayment.PaidHolidayHours > decimal.Zero)
                earnings.Add(BuildEarningItem(employeePayment.Workplace,
                    CheckEarningType.PaidHoliday,
                    employeePayment.PayRate,
                    WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.PaidHolidayHours, 1.5M),
                    employeePayment.PaidHolidayHours));
        }

        if (employeePayment.PtoHours > decimal.Zero)
            earnings.Add(BuildEarningItem(employeePayment.Workplace,
                CheckEarningType.PTO,
                employeePayment.PayRate,
                WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.PtoHours, decimal.One),
                employeePayment.PtoHours));

        if (employeePayment.SickHours > decimal.Zero)
            earnings.Add(BuildEarningItem(employeePayment.Workplace,
                CheckEarningType.Sick,
                employeePayment.PayRate,
                WageCalculator.HourlyGross(employeePayment.PayRate, employeePayment.SickHours, decimal.One),
                employeePayment.SickHours));

        // The multiplier follows the code's earning type, as in the salaried path and in
        // RegularEarningsGross. Codes whose type is not listed are paid at straight time.
        foreach (var hourEarning in employeePayment.HourlyEarningCodeEarnings.Where(
            x => x.Value > decimal.Zero && x.EarningCode.AllowedHourlyEarningCode()))
        {
            earnings.Add(BuildEarningCodeItem(
                employeePayment.Workplace,
                hourEarning.EarningCode,
                employeePayment.PayRate,
                hourEarning.EarningCode.Type switch
                {
                    CheckEarningType.Overtime => WageCalculator.HourlyGross(employeePayment.PayRate, hourEarning.Value, 1.5M),
                    CheckEarningType.DoubleOvertime => WageCalculator.HourlyGross(employeePayment.PayRate, hourEarning.Value, 2),
                    CheckEarningType.PaidHoliday => WageCalculator.HourlyGross(employeePayment.PayRate, hourEarning.Value, 1.5M),
                    _ => WageCalculator.HourlyGross(employeePayment.PayRate, hourEarning.Value, 1)
                },
                hourEarning.Value));
        }

        return earnings;
    }

    /// <summary>
    /// Turns each positive fixed-amount field and each allowed non-hourly code into an item with
    /// null hours. PayRate is passed through even though these amounts do not use it, and it may be
    /// null.
    /// </summary>
    private static List<CheckEarning> NonHourlyEarnings(PayrollEmployeePaymentDto employeePayment)
    {
        var earnings = new List<CheckEarning>();

        // A null field compares false here and is skipped, which matches the 0 it counts as in
        // NonRegularEarningsGross.
        if (employeePayment.NonHourlyRegular > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.NonHourlyRegular,
                employeePayment.PayRate,
                employeePayment.NonHourlyRegular,
                null));

        if (employeePayment.Bonus > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.Bonus,
                employeePayment.PayRate,
                employeePayment.Bonus,
                null));

        if (employeePayment.Commission > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.Commission,
                employeePayment.PayRate,
                employeePayment.Commission,
                null));

        if (employeePayment.CashTips > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.CashTips,
                employeePayment.PayRate,
                employeePayment.CashTips,
                null));

        if (employeePayment.PaycheckTips > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.PaycheckTips,
                employeePayment.PayRate,
                employeePayment.PaycheckTips,
                null));

        if (employeePayment.Severance > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.Severance,
                employeePayment.PayRate,
                employeePayment.Severance,
                null));

        if (employeePayment.GroupTermLife > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.GroupTermLife,
                employeePayment.PayRate,
                employeePayment.GroupTermLife,
                null));

        if (employeePayment.OtherImputed > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.OtherImputed,
                employeePayment.PayRate,
                employeePayment.OtherImputed,
                null));

        if (employeePayment.ShareholderBenefits > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.ShareholderBenefits,
                employeePayment.PayRate,
                employeePayment.ShareholderBenefits,
                null));

        if (employeePayment.ShareholderHsa > decimal.Zero)
            earnings.Add(BuildEarningItem(
                employeePayment.Workplace,
                CheckEarningType.ShareholderHsa,
                employeePayment.PayRate,
                employeePayment.ShareholderHsa,
                null));

        foreach (var earningCodeAmount in employeePayment.NonHourlyEarningCodeEarnings.Where(
            x => x.Value > decimal.Zero && x.EarningCode.AllowedNonHourlyEarningCode()))
        {
            earnings.Add(BuildEarningCodeItem(
                employeePayment.Workplace,
                earningCodeAmount.EarningCode,
                employeePayment.PayRate,
                earningCodeAmount.Value,
                null));
        }

        return earnings;
    }

    /// <summary>
    /// Creates a typed earning; Amount is rounded to cents with half-to-even rounding, and null
    /// becomes 0. Description joins the workplace name and the type's description, for example
    /// "Name - Description".
    /// </summary>
    private static CheckEarning BuildEarningItem(
        PayrollWorkplace workplace,
        CheckEarningType earningType,
        decimal? payRate,
        decimal? amount,
        decimal? hours) => new()
        {
            Workplace = workplace.CheckWorkplaceId,
            PayRate = payRate,
            Type = earningType,
            Hours = hours,
            Amount = Math.Round(amount ?? 0, 2),
            Description = $"{workplace.Name} - {earningType.Description()}"
        };

    /// <summary>
    /// Like BuildEarningItem, but it identifies the earning by the code's CheckEarningCodeId and
    /// name and leaves Type unset.
    /// </summary>
    private static CheckEarning BuildEarningCodeItem(
        PayrollWorkplace workplace,
        EarningCodeDto earningCode,
        decimal? payRate,
        decimal? amount,
        decimal? hours) => new()
        {
            Workplace = workplace.CheckWorkplaceId,
            EarningCode = earningCode.CheckEarningCodeId,
            PayRate = payRate,
            Hours = hours,
            Amount = Math.Round(amount ?? 0, 2),
            Description = $"{workplace.Name} - {earningCode.Name}"
        };
}
