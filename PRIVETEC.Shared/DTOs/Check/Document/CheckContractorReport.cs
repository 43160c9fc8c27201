/*
 * Holds a contractor's payroll figures as read from JSON, and stands alone instead of extending
 * the shared document fields as the tax documents do. The payday and both period bounds go through
 * the check date converter and are non-nullable, so a key missing from the payload leaves
 * DateTime's default value. The money fields are nullable decimals, so an absent amount stays null
 * rather than becoming zero.
 */
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckContractorReport
{
    #region Properties

    [JsonPropertyName("payroll")]
    public string? PayrollId { get; set; }


    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("payday")]
    public DateTime Payday { get; set; }


    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("period_start")]
    public DateTime PeriodStart { get; set; }


    [JsonConverter(typeof(JsonCheckDateConverter))]
    [JsonPropertyName("period_end")]
    public DateTime PeriodEnd { get; set; }


    [JsonPropertyName("first_name")]
    public string? FirstName { get; set; }


    [JsonPropertyName("last_name")]
    public string? LastName { get; set; }


    [JsonPropertyName("business_name")]
    public string? BusinessName { get; set; }


    [JsonPropertyName("amount")]
    public decimal? Amount { get; set; }


    [JsonPropertyName("reimbursement_amount")]
    public decimal? Reimbursement { get; set; }


    [JsonPropertyName("net_pay")]
    public decimal? NetPay { get; set; }

    #endregion
}
