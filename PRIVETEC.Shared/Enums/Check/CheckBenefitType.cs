/*
 * Lists benefit plan types, each with the JSON string sent on the wire and a grouped display
 * label. Several wire codes begin with a digit, which a C# identifier cannot do. Those members put
 * the plan number after the name instead, as in Medical_125 for 125_medical and Pension_401k for
 * 401k.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckBenefitType
{
  /// <summary>
  /// Section 125 members share the 125_ prefix on the wire and the "Section 125 Plan - " prefix in
  /// their labels, nine members in all.
  /// </summary>
  [EnumMember(Value = "125_medical")]
  [Description("Section 125 Plan - Medical")]
  Medical_125,
  [EnumMember(Value = "125_vision")]
  [Description("Section 125 Plan - Vision")]
  Vision_125,
  [EnumMember(Value = "125_dental")]
  [Description("Section 125 Plan - Dental")]
  Dental_125,
  [EnumMember(Value = "125_disability")]
  [Description("Section 125 Plan - Disability")]
  Disability_125,
  [EnumMember(Value = "125_accident")]
  [Description("Section 125 Plan - Accident")]
  Accident_125,
  [EnumMember(Value = "125_cancer")]
  [Description("Section 125 Plan - Cancer")]
  Cancer_125,
  [EnumMember(Value = "125_critical_illness")]
  [Description("Section 125 Plan - Critical Illness")]
  CriticalIllness_125,
  [EnumMember(Value = "125_hospital")]
  [Description("Section 125 Plan - Hospital")]
  Hospital_125,
  [EnumMember(Value = "125_life")]
  [Description("Section 125 Plan - Life")]
  Life_125,
  [EnumMember(Value = "401k")]
  [Description("Pension - 401k")]
  Pension_401k,
  [EnumMember(Value = "403b")]
  [Description("Pension - 403b")]
  Pension_403b,
  [EnumMember(Value = "457")]
  [Description("Pension - 457")]
  Pension_457,
  /// <summary>
  /// The Roth members differ from the plain pension codes only by the roth_ prefix in the wire
  /// value and "Roth" in the label.
  /// </summary>
  [EnumMember(Value = "roth_401k")]
  [Description("Pension - Roth 401k")]
  Pension_Roth_401k,
  [EnumMember(Value = "roth_403b")]
  [Description("Pension - Roth 403b")]
  Pension_Roth_403b,
  [EnumMember(Value = "roth_457")]
  [Description("Pension - Roth 457")]
  Pension_Roth_457,
  /// <summary>
  /// The FSA, HSA and Simple IRA members follow the pensions. By default numbering, FSA_Medical is
  /// 15 and SimpleIRA is 18.
  /// </summary>
  [EnumMember(Value = "fsa_medical")]
  [Description("FSA - Medical")]
  FSA_Medical,
  [EnumMember(Value = "fsa_dependent_care")]
  [Description("FSA - Dependent Care")]
  FSA_DependentCare,
  [EnumMember(Value = "hsa")]
  [Description("HSA")]
  HSA,
  [EnumMember(Value = "simple_ira")]
  [Description("Simple IRA")]
  SimpleIRA,
}
