/*
 * Document categories split by owner: company tax and authorization documents, plus tax documents
 * for employees and for contractors. The JSON string is the snake_case EnumMember value, and the
 * Description is the spaced label.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckDocumentCategory
{
  [EnumMember(Value = "company_tax_document")]
  [Description("Company Tax Document")]
  CompanyTaxDocument,
  [EnumMember(Value = "company_authorization_document")]
  [Description("Company Authorization Document")]
  CompanyAuthorizationDocument,
  [EnumMember(Value = "employee_tax_document")]
  [Description("Employee Tax Document")]
  EmployeeTaxDocument,
  [EnumMember(Value = "contractor_tax_document")]
  [Description("Contractor Tax Document")]
  ContractorTaxDocument,
}
