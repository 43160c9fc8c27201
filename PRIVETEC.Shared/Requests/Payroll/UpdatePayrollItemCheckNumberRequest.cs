/*
 * JSON body setting the paper check number on one payroll item, written as "id" and
 * "paper_check_number"; the parameterless constructor leaves both null.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Requests.Payroll;

public class UpdatePayrollItemCheckNumberRequest
{
    public UpdatePayrollItemCheckNumberRequest()
    {
    }

    public UpdatePayrollItemCheckNumberRequest(string payrollItemId, string checkNumber)
    {
        PayrollItemId = payrollItemId;
        CheckNumber = checkNumber;
    }

    [JsonPropertyName("id")]
    public string PayrollItemId { get; set; }

    [JsonPropertyName("paper_check_number")]
    public string CheckNumber { get; set; }
}
