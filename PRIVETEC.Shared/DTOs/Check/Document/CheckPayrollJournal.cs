/*
 * Models a payroll journal as the payroll id, the payday, the period bounds, one summary and a
 * list of per-item records. Each record reuses the summary type's fields and adds employee and
 * payroll item ids, so the summary and the records share one shape.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckPayrollJournal
{
    #region Constructors

    /// <summary>
    /// Starts Summary and Records non-null, so callers can read the summary or add records before
    /// any JSON fills them, and a payload lacking these keys keeps these defaults.
    /// </summary>
    public CheckPayrollJournal()
    {
        Summary = new CheckPayrollSummary();
        Records = [];
    }

    #endregion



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


    [JsonPropertyName("summary")]
    public CheckPayrollSummary Summary { get; set; }


    [JsonPropertyName("item_records")]
    public List<CheckPayrollJournalRecord> Records { get; set; }

    #endregion
}


public class CheckPayrollJournalRecord : CheckPayrollSummary
{
    #region Constructors

    public CheckPayrollJournalRecord() : base() { }

    #endregion



    #region Properties

    [JsonPropertyName("employee")]
    public string? EmployeeId { get; set; }


    [JsonPropertyName("payroll_item")]
    public string? PayrollItemId { get; set; }

    #endregion
}
