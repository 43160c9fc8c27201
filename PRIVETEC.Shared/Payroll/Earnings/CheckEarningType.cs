/*
 * Lists every earning type a paycheck line can carry, and tags each member with a Category group
 * (Hourly, Non-Hourly, Shareholder or Hidden), an EnumMember wire string and, for most members, a
 * Description display label. The enum-level JsonConverter attribute ties System.Text.Json
 * serialization of this enum to the JsonStringEnumMemberConverter type. Code that groups or labels
 * earnings has to read these attributes by reflection, because the member names alone do not carry
 * the grouping. Underlying integer values follow declaration order from 0, so inserting a member
 * anywhere but the end renumbers every later member, while the EnumMember strings stay the same.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Earnings;

/// <summary>
/// The converter is set on the type itself, so it applies wherever this enum is serialized, with no
/// per-property attribute or options registration.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckEarningType
{
    /// <summary>
    /// Category is the grouping key. It is not derived from the member name: Salaried is grouped
    /// under "Hourly" here, next to the hour-based types.
    /// </summary>
    [Category("Hourly")]
    [EnumMember(Value = "salaried")]
    [Description("Salaried")]
    Salaried,
    [Category("Hourly")]
    [EnumMember(Value = "hourly")]
    [Description("Hourly")]
    Hourly,
    [Category("Hourly")]
    [EnumMember(Value = "overtime")]
    [Description("Overtime")]
    Overtime,
    [Category("Hourly")]
    [EnumMember(Value = "double_overtime")]
    [Description("Double Overtime")]
    DoubleOvertime,
    [Category("Hourly")]
    [EnumMember(Value = "paid_holiday")]
    [Description("Paid Holiday")]
    PaidHoliday,
    [Category("Hourly")]
    [EnumMember(Value = "pto")]
    [Description("PTO")]
    PTO,
    [Category("Hourly")]
    [EnumMember(Value = "sick")]
    [Description("Sick")]
    Sick,
    /// <summary>
    /// The "Non-Hourly" group runs from NonHourlyRegular through OtherImputed.
    /// </summary>
    [Category("Non-Hourly")]
    [EnumMember(Value = "non_hourly_regular")]
    [Description("Non-hourly Regular")]
    NonHourlyRegular,
    [Category("Non-Hourly")]
    [EnumMember(Value = "bonus")]
    [Description("Bonus")]
    Bonus,
    [Category("Non-Hourly")]
    [EnumMember(Value = "commission")]
    [Description("Commission")]
    Commission,
    [Category("Non-Hourly")]
    [EnumMember(Value = "severance")]
    [Description("Severance")]
    Severance,
    [Category("Non-Hourly")]
    [EnumMember(Value = "cash_tips")]
    [Description("Cash Tips")]
    CashTips,
    [Category("Non-Hourly")]
    [EnumMember(Value = "paycheck_tips")]
    [Description("Paycheck Tips")]
    PaycheckTips,
    [Category("Non-Hourly")]
    [EnumMember(Value = "group_term_life")]
    [Description("Group Term Life")]
    GroupTermLife,
    [Category("Non-Hourly")]
    [EnumMember(Value = "other_imputed")]
    [Description("Other Imputed")]
    OtherImputed,
    /// <summary>
    /// The wire value starts with a digit and differs from the member name ShareholderBenefits, so
    /// look up the EnumMember string rather than the name when matching external data.
    /// </summary>
    [Category("Shareholder")]
    [EnumMember(Value = "2_percent_shareholder_benefits")]
    [Description("2% Shareholder Benefits")]
    ShareholderBenefits,
    [Category("Shareholder")]
    [EnumMember(Value = "2_percent_shareholder_hsa")]
    [Description("2% Shareholder HSA")]
    ShareholderHsa,
    /// <summary>
    /// "Hidden" begins here and covers every remaining member. The three FFCRA members are the only
    /// Hidden ones that still have a Description.
    /// </summary>
    [Category("Hidden")]
    [EnumMember(Value = "ffcra_sick_individual")]
    [Description("FFCRA Sick Individual")]
    FFCRASickIndividual,
    [Category("Hidden")]
    [EnumMember(Value = "ffcra_sick_other")]
    [Description("FFCRA Sick Other")]
    FFCRASickOther,
    [Category("Hidden")]
    [EnumMember(Value = "ffcra_family_leave")]
    [Description("FFCRA Family Leave")]
    FFCRAFamilyLeave,
    /// <summary>
    /// From this member to the end there is no Description attribute, so any Description lookup
    /// must fall back, for example to the name. Each member name here is spelled the same as its
    /// wire value.
    /// </summary>
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_hourly")]
    agriculture_hourly,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_salaried")]
    agriculture_salaried,
    [Category("Hidden")]
    [EnumMember(Value = "piece")]
    piece,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_piece")]
    agriculture_piece,
    [Category("Hidden")]
    [EnumMember(Value = "piece_adjustment_to_minimum_wage")]
    piece_adjustment_to_minimum_wage,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_piece_adjustment_to_minimum_wage")]
    agriculture_piece_adjustment_to_minimum_wage,
    [Category("Hidden")]
    [EnumMember(Value = "non_productive")]
    non_productive,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_non_productive")]
    agriculture_non_productive,
    [Category("Hidden")]
    [EnumMember(Value = "rest_and_recovery")]
    rest_and_recovery,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_rest_and_recovery")]
    agriculture_rest_and_recovery,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_overtime")]
    agriculture_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "weighted_overtime")]
    weighted_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_weighted_overtime")]
    agriculture_weighted_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_double_overtime")]
    agriculture_double_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "weighted_double_overtime")]
    weighted_double_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_weighted_double_overtime")]
    agriculture_weighted_double_overtime,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_paid_holiday")]
    agriculture_paid_holiday,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_pto")]
    agriculture_pto,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_sick")]
    agriculture_sick,
    [Category("Hidden")]
    [EnumMember(Value = "ca_spsl")]
    ca_spsl,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_bonus")]
    agriculture_bonus,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_severance")]
    agriculture_severance,
    [Category("Hidden")]
    [EnumMember(Value = "tip_credit_adjustment_to_minimum_wage")]
    tip_credit_adjustment_to_minimum_wage,
    [Category("Hidden")]
    [EnumMember(Value = "agriculture_non_cash")]
    agriculture_non_cash,
    [Category("Hidden")]
    [EnumMember(Value = "non_qualifying_stock_option_regular")]
    non_qualifying_stock_option_regular,
    [Category("Hidden")]
    [EnumMember(Value = "non_taxable_short_term_disability")]
    non_taxable_short_term_disability,
    [Category("Hidden")]
    [EnumMember(Value = "taxable_short_term_disability")]
    taxable_short_term_disability,
    [Category("Hidden")]
    [EnumMember(Value = "long_term_disability")]
    long_term_disability,
    [Category("Hidden")]
    [EnumMember(Value = "allowance")]
    allowance,
    [Category("Hidden")]
    [EnumMember(Value = "clergy_housing")]
    clergy_housing,
    [Category("Hidden")]
    [EnumMember(Value = "reported_allowance")]
    reported_allowance,
    [Category("Hidden")]
    [EnumMember(Value = "reported_clergy_housing")]
    reported_clergy_housing
}
