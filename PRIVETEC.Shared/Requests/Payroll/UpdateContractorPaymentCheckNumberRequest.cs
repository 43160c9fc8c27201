/*
 * JSON body setting the paper check number on one contractor payment as "id" and
 * "paper_check_number"; the constructor's argument named payrollItemId becomes
 * ContractorPaymentId.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Requests.Payroll;

public class UpdateContractorPaymentCheckNumberRequest
{
    public UpdateContractorPaymentCheckNumberRequest()
    {
    }

    public UpdateContractorPaymentCheckNumberRequest(string payrollItemId, string checkNumber)
    {
        ContractorPaymentId = payrollItemId;
        CheckNumber = checkNumber;
    }

    [JsonPropertyName("id")]
    public string ContractorPaymentId { get; set; }

    [JsonPropertyName("paper_check_number")]
    public string CheckNumber { get; set; }
}
