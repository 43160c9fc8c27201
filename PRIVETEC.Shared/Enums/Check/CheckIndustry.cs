/*
 * Industry choices for a company, each mapped to a snake_case JSON string and a readable label.
 * Several wire values join alternatives with _or_, and the C# names drop that word, so
 * hvac_or_plumbing_or_electrical_contracting becomes HVACPlumbingAndElectricalContracting. The
 * labels do not always repeat the wire wording. For example, food_and_beverage_retail_or_wholesale
 * reads as "Food and Beverage Retail and Wholesale".
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckIndustry
{
  /// <summary>
  /// Only the EnumMember value reaches JSON. Member names and labels can change without touching
  /// sent or stored data, but a changed wire value no longer matches what the other side sends.
  /// </summary>
  [EnumMember(Value = "general_construction_or_general_contracting")]
  [Description("General Construction or General Contracting")]
  GeneralConstructionGeneralContracting,
  [EnumMember(Value = "hvac_or_plumbing_or_electrical_contracting")]
  [Description("HVAC, Plumbing, or Electrical Contracting")]
  HVACPlumbingAndElectricalContracting,
  [EnumMember(Value = "food_and_beverage_retail_or_wholesale")]
  [Description("Food and Beverage Retail and Wholesale")]
  FoodAndBeverageRetailAndWholesale,
  [EnumMember(Value = "arts_or_entertainment_or_recreation")]
  [Description("Arts, Entertainment, and Recreation")]
  ArtsEntertainmentAndRecreation,
  [EnumMember(Value = "scientific_or_technical_services")]
  [Description("Scientific and Technical Services")]
  ScientificAndTechnicalServices,
  [EnumMember(Value = "non_food_retail_or_wholesale")]
  [Description("Non Food Retail and Wholesale")]
  NonFoodRetailAndWholesale,
  [EnumMember(Value = "hospitality_or_accommodation")]
  [Description("Hospitality or Accomodation")]
  HospitalityAccomodation,
  [EnumMember(Value = "tobacco_or_alcohol_sales")]
  [Description("Tobacco or Alcohol Sales")]
  TobaccoOrAlcoholSales,
  [EnumMember(Value = "personal_care_services")]
  [Description("Personal Care Services")]
  PersonalCareServices,
  [EnumMember(Value = "educational_services")]
  [Description("Educational Services")]
  EducationalServices,
  [EnumMember(Value = "family_care_services")]
  [Description("Family Care Services")]
  FamilyCareServices,
  [EnumMember(Value = "consulting_services")]
  [Description("Consulting Services")]
  ConsultingServices,
  /// <summary>
  /// auto_or_machine_repair and auto_or_machine_sales share a stem but are separate members, 12 and
  /// 13 by default numbering.
  /// </summary>
  [EnumMember(Value = "auto_or_machine_repair")]
  [Description("Auto or Machine Repair")]
  AutoMachineRepair,
  [EnumMember(Value = "auto_or_machine_sales")]
  [Description("Auto or Machine Sales")]
  AutoMachineSales,
  [EnumMember(Value = "financial_services")]
  [Description("Financial Services")]
  FinancialServices,
  [EnumMember(Value = "cleaning_services")]
  [Description("Cleaning Services")]
  CleaningServices,
  [EnumMember(Value = "security_services")]
  [Description("Security Services")]
  SecurityServices,
  [EnumMember(Value = "transportation")]
  [Description("Transportation")]
  Transportation,
  [EnumMember(Value = "legal_services")]
  [Description("Legal Services")]
  LegalServices,
  [EnumMember(Value = "health_care")]
  [Description("Health Care")]
  HealthCare,
  [EnumMember(Value = "real_estate")]
  [Description("Real Estate")]
  RealEstate,
  [EnumMember(Value = "restaurant")]
  [Description("Restaurant")]
  Restaurant,
  /// <summary>
  /// Other is the last member, 22 by default numbering. A new industry placed above it shifts that
  /// number.
  /// </summary>
  [EnumMember(Value = "other")]
  [Description("Other")]
  Other,
}
