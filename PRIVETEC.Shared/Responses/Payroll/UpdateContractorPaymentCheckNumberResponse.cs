/*
 * Holds the check number assigned to a contractor payment within a payroll.
 */
namespace PRIVETEC.Shared.Responses.Payroll;

public class UpdateContractorPaymentCheckNumberResponse
{
    /// <summary>
    /// Lets callers and object initializers create an empty instance.
    /// </summary>
    public UpdateContractorPaymentCheckNumberResponse()
    {
    }
    
    public UpdateContractorPaymentCheckNumberResponse(string payrollId, string payrollItemId, string checkNumber)
    {
        PayrollId = payrollId;
        // The payrollItemId argument is stored in ContractorPaymentId.
        ContractorPaymentId = payrollItemId;
        CheckNumber = checkNumber;
    }
    
    public string PayrollId { get; set; }
    public string ContractorPaymentId { get; set; }
    public string CheckNumber { get; set; }
}
