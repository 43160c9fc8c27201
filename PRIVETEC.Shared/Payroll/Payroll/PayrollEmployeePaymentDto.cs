/*
 * Holds one workplace's share of an employee's pay: the rate, the hour buckets, the fixed amounts
 * and the earning-code entries. It also carries derived totals and display error flags.
 * Earning-code entries are stored as separate hourly and non-hourly lists, which a JSON-ignored
 * property combines. Passthrough fields are copied in from the owning item and, like the derived
 * values, are not serialized.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Wage;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollEmployeePaymentDto
{
    public Guid PublicId { get; set; }
    public Guid EmployeeItemPId { get; set; }
    public PayrollWorkplace? Workplace { get; set; }
    public bool IsSalaryRate { get; set; }
    public decimal? PayRate { get; set; }

    [JsonIgnore]
    public List<EarningCodeEarningDto> EarningCodeEarnings
    {
        // The getter builds a new list with hourly entries first, so adding to the returned list
        // changes nothing stored; assign a whole list instead.
        get => HourlyEarningCodeEarnings.Concat(NonHourlyEarningCodeEarnings).ToList();
        set
        {
            // The setter splits entries by category, and anything whose category is not Hourly
            // goes to the non-hourly list.
            HourlyEarningCodeEarnings = value.Where(x => x.EarningCode.Type.Category() == "Hourly").ToList();
            NonHourlyEarningCodeEarnings = value.Where(x => x.EarningCode.Type.Category() != "Hourly").ToList();
        }
    }

    public List<EarningCodeEarningDto> HourlyEarningCodeEarnings { get; set; } = [];
    public List<EarningCodeEarningDto> NonHourlyEarningCodeEarnings { get; set; } = [];
    public decimal? RegularHours { get; set; }
    public decimal? OvertimeHours { get; set; }
    public decimal? DoubleOvertimeHours { get; set; }
    public decimal? PaidHolidayHours { get; set; }
    public decimal? PtoHours { get; set; }
    public decimal? SickHours { get; set; }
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

    // Passthrough values
    [JsonIgnore] public FlsaOvertimeExemptionStatus? FlsaOvertimeExemptionStatus { get; set; }
    [JsonIgnore] public Enums.Check.CheckPayFrequency? Frequency { get; set; }

    // Derived Values
    [JsonIgnore] public decimal GrossEarnings => this.RegularEarningsGross() + this.NonRegularEarningsGross();

    /// <summary>
    /// Raised when there are earnings but no workplace to attach them to.
    /// </summary>
    [JsonIgnore]
    public bool ShowWorkplaceError => GrossEarnings > 0 && Workplace == null;

    /// <summary>
    /// Raised for a salaried rate at a known workplace with no regular hours, where null and 0 both
    /// count as none.
    /// </summary>
    [JsonIgnore]
    public bool ShowSalaryError => Workplace != null && RegularHours is null or 0 && PayRate is not null &&
                                   IsSalaryRate;

    /// <summary>
    /// Null hour values compare as false. So only a positive hour bucket or hourly earning-code
    /// value, with no rate, raises this.
    /// </summary>
    [JsonIgnore]
    public bool ShowPayRateError => PayRate is null &&
                                    (RegularHours > 0 ||
                                     OvertimeHours > 0 ||
                                     DoubleOvertimeHours > 0 ||
                                     PaidHolidayHours > 0 ||
                                     PtoHours > 0 ||
                                     SickHours > 0 ||
                                     HourlyEarningCodeEarnings.Any(x => x.Value > 0));
}
